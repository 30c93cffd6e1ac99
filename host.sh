#!/bin/bash
# 启动站点:nginx(127.0.0.1:端口)在fastcgi-mono-server4前面,Ctrl-C停止
# 用法: host.sh 站点目录 端口 FastCGI端口
set -e
SITE=$(cd "$1" && pwd)
PORT=$2
FCGIPORT=$3
RUN=$(dirname "$SITE")/run-$PORT
mkdir -p "$RUN"
cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
daemon off;
events { worker_connections 64; }
http {
	access_log off;
	client_body_temp_path $RUN/body;
	fastcgi_temp_path $RUN/fastcgi;
	server {
		listen 127.0.0.1:$PORT;
		root $SITE;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$FCGIPORT;
		}
	}
}
CONF
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGIPORT /printlog=false < /dev/null &
MONO=$!
nginx -p "$RUN" -e "$RUN/error.log" -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $NGINX $MONO 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
echo "http://127.0.0.1:$PORT/ (Ctrl-C停止)"
wait
