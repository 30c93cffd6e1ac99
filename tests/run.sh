#!/bin/bash
# 端到端测试:在自己的端口用新数据库启动站点,逐项运行各功能,最后输出"N passed, N failed"
# 用法: tests/run.sh 站点目录 端口 FastCGI端口 (由make test调用)
SITE=$1; PORT=$2
B=http://127.0.0.1:$PORT; DB=$SITE/App_Data/ixvavia.db
./host.sh "$SITE" "$PORT" "$3" > "$SITE/../host-test.log" 2>&1 &
HOST=$!
trap 'kill $HOST; wait $HOST' EXIT
PASS=0; FAIL=0
t() { local n=$1; shift; if "$@" > /dev/null 2>&1; then PASS=$((PASS+1)); else FAIL=$((FAIL+1)); echo "FAIL: $n"; fi; }
has() { grep -qF -- "$2" <<< "$1"; }
hasnt() { ! has "$@"; }
eq() { [ "$1" = "$2" ]; }
sql() { sqlite3 "$DB" "$1"; }
get() { curl -s -b "$1" "$B$2"; }
post() { local c=$1 u=$2; shift 2; curl -s -b "$c" "$B$u" "$@"; }
# 先打开表单取得__VIEWSTATE、__EVENTVALIDATION和未给出的添加时间(如浏览器),再点击保存
save() {
	local c=$1 u=$2 p n a=(); shift 2; p=$(get "$c" "$u")
	for n in __VIEWSTATE __EVENTVALIDATION txtAddDate; do [[ " $* " == *" $n="* ]] || a+=(--data-urlencode "$n=$(grep -o "<input[^>]*name=\"$n\"[^>]*>" <<< "$p" | grep -o 'value="[^"]*"' | sed 's/^value="//;s/"$//')"); done
	for kv; do a+=(--data-urlencode "$kv"); done
	curl -s -b "$c" "$B$u" "${a[@]}" --data-urlencode 'btnSave=保存'
}
for i in $(seq 90); do curl -sf -o /dev/null "$B/cmsfile/admin/otherpage/close.htm" && break; sleep 1; done
AD='admin_id=1; admin_cookiess=admin-cookie-1'; M1='user_id=1; user_cookies=member1-cookie'; M2='user_id=2; user_cookies=member2-cookie'
AA=/modules/video/Admin/_ajax.aspx; AE=/modules/video/Admin/_edit.aspx; UA=/modules/video/User/_ajax.aspx; UE=/modules/video/User/_edit.aspx
V=/video/content.aspx?ChannelId=1
VIDEOS='select count(*) from jcms_module_video'

echo "# 后台:添加、修改"
R=$(get "$AD" "$AE?ccid=1&id=0")
t "admin add form: classes, read groups, editor" eval 'has "$R" "精选视频" && has "$R" "VIP会员" && has "$R" "value=\"admin\" name=\"txtEditor\""'
R=$(save "$AD" "$AE?ccid=1&id=0" 'txtTitle=<b>First</b>' ddlClassId=2 ddlReadGroup=0 'txtTags=a b,c' txtImg=/t.jpg chkIsEdit=on 'txtVideoUrl=http://v/1.mp4|||http://v/"2.mp4')
A=$(sql 'select max(Id) from jcms_module_video')
t "admin add saves and goes on to close.htm" eval 'has "$R" "成功保存" && has "$R" "/cmsfile/admin/otherpage/close.htm"'
t "admin add stores the row" eq "$(sql "select ChannelId,ClassId,IsPass,IsImg,PageSize,Title from jcms_module_video where Id=$A")" "1|2|1|1|0|&lt;b&gt;First&lt;/b&gt;"
t "admin add stores the tags" eq "$(sql 'select group_concat(Title) from jcms_normal_tag where ChannelId=1')" "a,b,c"
N=$(sql "$VIDEOS"); R=$(save "$AD" "$AE?ccid=1&id=0" txtTitle=NoUrl ddlClassId=1 ddlReadGroup=0 chkIsEdit=on)
t "admin add without video address is refused" eval 'has "$R" "请填写视频地址!" && eq "$(sql "$VIDEOS")" "$N"'
save "$AD" "$AE?ccid=1&id=0" txtTitle=Second ddlClassId=1 ddlReadGroup=0 'txtAddDate=2020-06-01 08:00:00' txtVideoUrl=http://v/3.mp4 > /dev/null
S=$(sql 'select max(Id) from jcms_module_video')
t "admin add keeps the chosen date and the unchecked reviewed box" eq "$(sql "select AddDate,IsPass from jcms_module_video where Id=$S")" "2020-06-01 08:00:00|0"
t "admin modify form shows the stored values" has "$(get "$AD" "$AE?ccid=1&id=$S")" 'value="http://v/3.mp4"'
R=$(save "$AD" "$AE?ccid=1&id=$S" txtTitle=Second2 ddlClassId=1 ddlReadGroup=0 chkIsEdit=on txtVideoUrl=http://v/4.mp4 'txtAddDate=2020-07-01 08:00:00')
t "admin modify updates that row only" eval 'has "$R" "成功保存" && eq "$(sql "select Title,VideoUrl from jcms_module_video where Id in ($A,$S) order by Id")" "$(printf "&lt;b&gt;First&lt;/b&gt;|http://v/1.mp4|||http://v/\"2.mp4\nSecond2|http://v/4.mp4")" && eq "$(sql "select AddDate from jcms_module_video where Id=$S")" "2020-07-01 08:00:00"'

echo "# 后台:列表、标题检查、批量、删除"
R=$(get "$AD" "$AA?oper=list&ccid=1")
t "admin list answers the channel's videos" eval 'has "$R" "recordcount :2" && has "$R" "Second2"'
t "admin list filters by class" eval 'R=$(get "$AD" "$AA?oper=list&ccid=1&cid=1"); has "$R" "recordcount :1" && has "$R" "Second2"'
t "admin list filters by key in field" has "$(get "$AD" "$AA?oper=list&ccid=1&f=VideoUrl&k=v/1.mp4")" '"Id":'$A','
t "admin list filters by date" eval 'R=$(get "$AD" "$AA?oper=list&ccid=1&d=$(date +%F)"); has "$R" "recordcount :1" && has "$R" "\"Id\":$A," && R=$(get "$AD" "$AA?oper=list&ccid=1&d=2020-07-01"); has "$R" "recordcount :1" && has "$R" "\"Id\":$S,"'
R=$(get "$AD" "$AA?oper=list&ccid=1&pagesize=1&page=2")
t "admin list pages" eval 'has "$R" "\"Id\":$A," && hasnt "$R" "\"Id\":$S,"'
t "admin checkname new" eval 'has "$(get "$AD" "$AA?oper=checkname&ccid=1&id=0&txtTitle=Second2")" "不可添加" && has "$(get "$AD" "$AA?oper=checkname&ccid=1&id=0&txtTitle=New")" "可以添加"'
t "admin checkname modify" eval 'has "$(get "$AD" "$AA?oper=checkname&ccid=1&id=$S&txtTitle=Second2")" "可以修改" && has "$(get "$AD" "$AA?oper=checkname&ccid=1&id=$A&txtTitle=Second2")" "不可修改"'
IDS="ids=$A,$S"
b() { post "$AD" "$AA?oper=batchoper&ccid=1&act=$1" --data "$IDS" --data "tocid=${2:-0}" > /dev/null; sql "select group_concat($3) from jcms_module_video where Id in ($A,$S)"; }
t "admin batch unpass and pass" eval 'eq "$(b nopass "" IsPass)" "0,0" && eq "$(b pass "" IsPass)" "1,1"'
t "admin batch top and untop" eval 'eq "$(b top "" IsTop)" "1,1" && eq "$(b notop "" IsTop)" "0,0"'
t "admin batch move to class" eq "$(b move 2 ClassId)" "2,2"
t "admin unknown oper" has "$(get "$AD" "$AA?oper=xyz&ccid=1")" '{result :"0",returnval :"未知操作"}'
sql "insert into jcms_normal_master (Id,Name,Setting,Cookiess) values (2,'editor','1-00','editor-cookie')"
ED='admin_id=2; admin_cookiess=editor-cookie'
t "admin refusals in json" eval 'has "$(get "" "$AA?oper=list&ccid=1")" "未登录" && has "$(get "admin_id=1; admin_cookiess=x" "$AA?oper=list&ccid=1")" "未登录" && has "$(post "$ED" "$AA?oper=del&ccid=1" --data id=$A)" "{result :\"0\",returnval :\"权限不足\"}" && has "$(get "$ED" "$AA?oper=list&ccid=1")" "recordcount :2"'
t "admin batch without power changes nothing" eval 'IDS="ids=$A"; has "$(post "$ED" "$AA?oper=batchoper&ccid=1&act=del" --data "ids=$A")" "权限不足" && eq "$(sql "$VIDEOS where Id=$A")" 1'
t "admin refusals on the edit page" eval 'has "$(get "" "$AE?ccid=1&id=0")" "<p>未登录或登录已失效</p>" && has "$(get "$ED" "$AE?ccid=1&id=$A")" "<p>权限不足</p>"'
t "admin del removes the row" eval 'has "$(post "$AD" "$AA?oper=del&ccid=1" --data id=$S)" "成功删除" && eq "$(sql "$VIDEOS where Id=$S")" 0'

echo "# 会员中心"
R=$(get "$M1" "$UE?ccid=1&id=0")
t "member add form: editor and user id from the member" eval 'has "$R" "value=\"member1\"" && has "$(grep -o "<input[^>]*txtUserId[^>]*>" <<< "$R")" "value=\"1\""'
R=$(save "$M1" "$UE?ccid=1&id=0" txtTitle=Mine ddlClassId=1 txtVideoUrl=http://m/1.mp4 'txtAddDate=2019-03-02 09:00:00')
M=$(sql 'select max(Id) from jcms_module_video')
t "member add stores own unpassed row" eval 'has "$R" "/cmsfile/user/otherpage/close.htm" && eq "$(sql "select UserId,IsPass,Editor,AddDate from jcms_module_video where Id=$M")" "1|0|member1|2019-03-02 09:00:00"'
N=$(sql "$VIDEOS")
t "member add without video address is refused" eval 'has "$(save "$M1" "$UE?ccid=1&id=0" txtTitle=X ddlClassId=1)" "请填写视频地址!" && eq "$(sql "$VIDEOS")" "$N"'
save "$M2" "$UE?ccid=1&id=0" txtTitle=Theirs ddlClassId=1 txtVideoUrl=http://m/2.mp4 > /dev/null
O=$(sql 'select max(Id) from jcms_module_video')
R=$(get "$M1" "$UA?oper=list&ccid=1")
t "member list shows own videos only" eval 'has "$R" "recordcount :1" && has "$R" "Mine" && hasnt "$R" "Theirs"'
t "member checkname" eval 'has "$(get "$M1" "$UA?oper=checkname&ccid=1&id=0&txtTitle=Theirs")" "不可添加" && has "$(get "$M1" "$UA?oper=checkname&ccid=1&id=$M&txtTitle=Mine")" "可以修改"'
t "member modify own video" eval 'has "$(get "$M1" "$UE?ccid=1&id=$M")" "value=\"Mine\"" && save "$M1" "$UE?ccid=1&id=$M" txtTitle=Mine2 ddlClassId=1 txtVideoUrl=http://m/1.mp4 "txtAddDate=2019-04-02 09:00:00" && eq "$(sql "select Title,AddDate from jcms_module_video where Id=$M")" "Mine2|2019-04-02 09:00:00"'
t "member modify of another's video is refused" eval 'has "$(get "$M1" "$UE?ccid=1&id=$O")" "不能修改别人的内容"'
t "member del of another's video is refused" eval 'has "$(post "$M1" "$UA?oper=del&ccid=1" --data id=$O)" "{result :\"0\"" && eq "$(sql "$VIDEOS where Id=$O")" 1'
t "member del own video" eval 'has "$(post "$M1" "$UA?oper=del&ccid=1" --data id=$M)" "成功删除" && eq "$(sql "$VIDEOS where Id=$M")" 0'
sql "update jcms_normal_user set State=-1 where Id=2"
t "member refusals" eval 'has "$(get "" "$UA?oper=list&ccid=1")" "未登录" && has "$(get "user_id=1; user_cookies=x" "$UA?oper=list&ccid=1")" "未登录" && has "$(get "$M2" "$UA?oper=list&ccid=1")" "用户已被锁定" && has "$(get "$M2" "$UE?ccid=1&id=0")" "<p>用户已被锁定</p>"'
sql "update jcms_normal_user set State=0 where Id=2"

echo "# 前台内容页"
L=$(sql 'select count(*) from jcms_normal_pagelog')
R=$(get "" "$V&id=$A")
t "show a video with its clips and page bar" eval 'has "$R" "<h1>&lt;b&gt;First&lt;/b&gt;</h1>" && has "$R" "videoarr[1] = \"http://v/1.mp4\";" && has "$R" "videoarr[2] = \"http://v/\\u00222.mp4\";" && has "$R" "<div class=\"pagebar\">"'
t "the visit is recorded" eq "$(sql 'select count(*) from jcms_normal_pagelog')" "$((L+1))"
t "refusal: id missing or 0" eval 'has "$(get "" "$V")" "参数错误!" && has "$(get "" "$V&id=0")" "参数错误!"'
t "refusal: bad ChannelId" eval 'has "$(get "" "/video/content.aspx?ChannelId=x&id=$A")" "参数错误!" && has "$(get "" "/video/content.aspx?ChannelId=0&id=$A")" "参数错误!"'
t "refusal: missing or unpassed video" eval 'has "$(get "" "$V&id=999")" "内容不存在" && has "$(get "" "$V&id=$O")" "内容不存在"'
sql "update jcms_module_video set ReadGroup=2 where Id=$A"
t "refusal: read group above the visitor's" eval 'has "$(get "" "$V&id=$A")" "阅读权限不足!" && has "$(get "$M1" "$V&id=$A")" "阅读权限不足!" && has "$(get "$M2" "$V&id=$A")" "videoarr[1]"'
sql "update jcms_module_video set ReadGroup=0 where Id=$A; insert into jcms_normal_class values (3,1,'out',1); update jcms_module_video set ClassId=3 where Id=$O; update jcms_module_video set IsPass=1 where Id=$O"
t "refusal: class out of the channel" has "$(get "" "$V&id=$O")" "内容所属栏目有误!"
sql "update jcms_normal_system set Info=replace(Info,'§1§/§','§0§/§')"
F=$SITE/video/video/$(date +%Y-%m)/video${A}_1.html
t "static page is written and redirected to" eval 'curl -s -D - -o /dev/null "$B$V&id=$A" | grep -q "Location: /video/video/$(date +%Y-%m)/video${A}_1.html" && has "$(get "" "/video/video/$(date +%Y-%m)/video${A}_1.html")" "videoarr[2]"'
echo "<!-- kept -->" >> "$F"
t "second visit serves the same file" eval 'curl -s -o /dev/null "$B$V&id=$A" && has "$(cat "$F")" "<!-- kept -->"'
save "$AD" "$AE?ccid=1&id=$A" txtTitle=First2 ddlClassId=2 ddlReadGroup=0 chkIsEdit=on 'txtVideoUrl=http://v/1.mp4' > /dev/null
t "admin modify removes the static page" eval '[ ! -e "$F" ]'
t "next visit writes it again" eval 'curl -s -o /dev/null "$B$V&id=$A" && has "$(cat "$F")" "<h1>First2</h1>"'

echo "$PASS passed, $FAIL failed"
[ "$FAIL" = 0 ]
