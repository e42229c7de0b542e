#!/usr/bin/env bash
# Starts the users' portal: builds it, prepares the database (database/setup.sh), runs the site folder under
# fastcgi-mono-server4 (127.0.0.1:9001) behind nginx (http://localhost:8081/; https://localhost:8444/ with a self-signed
# certificate for localhost, made once). Ctrl-C stops both.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$here/JalroDex.csproj" -c Release -nologo -v q
bash "$here/../database/setup.sh"
mkdir -p /tmp/sige-jalrodex-nginx
[ -f /tmp/sige-jalrodex-nginx/localhost.crt ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
  -keyout /tmp/sige-jalrodex-nginx/localhost.key -out /tmp/sige-jalrodex-nginx/localhost.crt 2>/dev/null
fastcgi-mono-server4 --applications=/:"$here/Site" --socket=tcp:127.0.0.1:9001 &
fastcgi=$!
trap 'kill $fastcgi 2>/dev/null' EXIT
nginx -p "$here" -c "$here/nginx.conf"
