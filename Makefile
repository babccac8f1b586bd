STUBS := $(patsubst stubs/%.cs,src/Bin/%.dll,$(wildcard stubs/*.cs))

build: $(STUBS) src/App_Data/shop.db

src/Bin/%.dll: stubs/%.cs
	mkdir -p src/Bin
	mcs -t:library -out:$@ $< -r:System.Data -r:System.Web -r:Mono.Data.Sqlite

src/App_Data/shop.db:
	sqlite3 $@ < src/App_Data/shop.sql

test: build
	dotnet test tests

run: build
	./site.sh src 8080

.PHONY: build test run
