#!/usr/bin/env bash
# Starts the portal: builds it, prepares the database (database/setup.sh), runs the site folder under fastcgi-mono-server4
# (127.0.0.1:9000) behind nginx (http://localhost:8080/). Ctrl-C stops both.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$here/SIGEPortal.csproj" -c Release -nologo -v q
dotnet build "$here/../SIGERefeitorio/SIGERefeitorio.csproj" -c Release -nologo -v q
bash "$here/../database/setup.sh"
mkdir -p /tmp/sige-portal-nginx
fastcgi-mono-server4 --applications=/:"$here/Site" --socket=tcp:127.0.0.1:9000 &
fastcgi=$!
trap 'kill $fastcgi 2>/dev/null' EXIT
nginx -p "$here" -c "$here/nginx.conf"
