#!/usr/bin/env bash
# Builds the site and serves it on http://127.0.0.1:8080/ until nginx ends.
set -e
cd "$(dirname "$0")"
dotnet build src
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9123 &
trap "kill $!" EXIT
nginx -p "$PWD/" -c nginx.conf
