#!/bin/bash
# Builds the web app and serves it at http://127.0.0.1:8080/ (Mono's FastCGI server behind nginx).
cd "$(dirname "$0")" || exit 1
dotnet build src/dorbenex_rss/FTIWebApp || exit 1
fastcgi-mono-server4 --applications=/:"$PWD/src/dorbenex_rss/FTIWebApp" --socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p "$PWD" -c nginx.conf
