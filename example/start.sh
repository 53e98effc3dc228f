#!/usr/bin/env bash
# Builds the library into example/bin and serves example/ at 127.0.0.1 through nginx and the Mono
# FastCGI server, both stopped on Ctrl-C. The ports are those of nginx.conf.
set -e
cd "$(dirname "$0")"
dotnet build ../src -o bin
port=$(sed -n 's/.*listen 127.0.0.1:\([0-9]*\);/\1/p' nginx.conf)
fastcgi=$(sed -n 's/.*fastcgi_pass \(.*\);/\1/p' nginx.conf)
fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:"$fastcgi" &
nginx -c "$PWD/nginx.conf" &
trap 'kill $(jobs -p)' INT TERM EXIT
echo "Serving http://127.0.0.1:$port/Default.aspx"
wait
