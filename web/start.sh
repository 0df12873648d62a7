#!/usr/bin/env bash
# Serves the site on 127.0.0.1:$PORT (8080 by default): nginx in front of fastcgi-mono-server4
# (on 127.0.0.1:$FCGI_PORT, 9000 by default). Makes App_Data/ixlelin.db from db/ixlelin.sql when
# it is missing and builds bin/ when it is empty. Ctrl-C stops both.
set -eu
cd "$(dirname "$0")"
WEB=$(pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
mkdir -p App_Data
[ -f App_Data/ixlelin.db ] || sqlite3 App_Data/ixlelin.db < ../db/ixlelin.sql
[ -f bin/Ixlelin.UserPanel.dll ] || dotnet build ../src/UserPanel.csproj
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
	access_log off;
	client_body_temp_path $RUN/body;
	fastcgi_temp_path $RUN/fastcgi;
	server {
		listen 127.0.0.1:$PORT;
		root $WEB;
		location / {
			index UID08024B.aspx;
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
CONF
fastcgi-mono-server4 --applications=/:"$WEB" --socket=tcp:127.0.0.1:"$FCGI_PORT" &
FCGI=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $NGINX $FCGI 2>/dev/null; rm -rf "$RUN"' INT TERM EXIT
echo "Serving http://127.0.0.1:$PORT/UID08024B.aspx?ZZLiveBlock=DEMO&ZZPanels:UID08024A:XMM_NO=MM2612000001"
wait
