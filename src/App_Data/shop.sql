-- 网站用到的表（SQLite），是/否字段用 BIT，读出来是 Boolean
CREATE TABLE DB_Topic (topicid INTEGER PRIMARY KEY, topic TEXT, time1 TEXT, time2 TEXT, pic TEXT, picurl TEXT, topicorder INTEGER, topicpage INTEGER, topictitle TEXT, topicopen INTEGER, location INTEGER, isnew BIT, visible BIT, isflash BIT, languages INTEGER, content TEXT);
CREATE TABLE DB_Topicpro (topicproid INTEGER PRIMARY KEY, topicid INTEGER, proid INTEGER);
CREATE TABLE DB_Flash (flashid INTEGER PRIMARY KEY, flashname TEXT, flashpic TEXT, flashurl TEXT, visible BIT, topicid INTEGER, modelid INTEGER);
CREATE TABLE DB_Shoppro (proid INTEGER PRIMARY KEY, proname TEXT, procode TEXT, typeid INTEGER, propinpai INTEGER, visible BIT);
CREATE TABLE DB_Productclass (classid INTEGER PRIMARY KEY, classname TEXT, parentid INTEGER, classorder INTEGER);
CREATE TABLE DB_Pinpai (pinpaiid INTEGER PRIMARY KEY, pinpainame TEXT, visible BIT, pinpaiorder INTEGER);
CREATE TABLE DB_memberank (rankid INTEGER PRIMARY KEY, rank TEXT);
CREATE TABLE DB_Wholesale (wholesaleid INTEGER PRIMARY KEY, proid INTEGER, rankid TEXT, visible BIT);
CREATE TABLE DB_sale (saleid INTEGER PRIMARY KEY, wholesaleid INTEGER, proid INTEGER, nums NUMERIC, prices NUMERIC);

-- 示例数据：这些表由本代码以外的管理页面维护
INSERT INTO DB_memberank VALUES (1, '普通会员'), (2, 'VIP会员');
INSERT INTO DB_Productclass VALUES (1, '服装', 0, 1), (2, '男装', 1, 1);
INSERT INTO DB_Pinpai VALUES (1, '好运', 1, 1), (2, '远行', 1, 2);
INSERT INTO DB_Shoppro VALUES (1, '纯棉衬衫', 'A001', 2, 1, 1), (2, '牛仔裤', 'A002', 2, 2, 1), (3, '风衣', 'B001', 1, 2, 1);
