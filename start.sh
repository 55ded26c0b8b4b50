#!/usr/bin/env bash
# Installs what is missing, builds the site, then starts Azurite (the tables), the site under
# fastcgi-mono-server4 and nginx in front of it: http://127.0.0.1:8080/
# AZURITE_STORAGE sets where Azurite keeps its data (default: --location run/azurite).
set -e
cd "$(dirname "$0")"
here=$(pwd)
if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light
fi
[ -d node_modules/azurite ] || npm ci
dotnet build src
mkdir -p run
npx azurite-table --tableHost 127.0.0.1 --tablePort 10002 --disableTelemetry --silent ${AZURITE_STORAGE:---location run/azurite} &
fastcgi-mono-server4 /applications=/:"$here/src" /socket=tcp:127.0.0.1:9000 &
nginx -c "$here/nginx.conf" -p "$here/" -e run/nginx-error.log &
wait
