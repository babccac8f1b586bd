#!/bin/bash
# 启动网站：site.sh ROOT PORT
# fastcgi-mono-server4 把 ROOT 作为应用 / 运行，nginx 在 127.0.0.1:PORT 把每个请求交给它；本脚本结束时两者一起停止。
root=$(cd "$1" && pwd)
port=$2
run=$(mktemp -d)
chmod 755 "$run"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    charset utf-8;
    client_max_body_size 20m;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass unix:$run/mono.sock;
        }
    }
}
CONF
(umask 0; exec fastcgi-mono-server4 --applications=/:"$root" --socket=unix --filename="$run/mono.sock") &
mono=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $mono $web 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
wait -n
