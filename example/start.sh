#!/usr/bin/env bash
# Builds the library into example/bin, starts fastcgi-mono-server4 and nginx on 127.0.0.1 and
# prints the site's URL. Both run in the background; stop them with: bash example/start.sh stop
set -euo pipefail
site=$(cd "$(dirname "$0")" && pwd)
if [ "${1:-}" = stop ]; then
  pkill -f "fastcgi-mono-server4.*$site" || true
  [ -f /tmp/ixlevan-nginx/nginx.pid ] && kill "$(cat /tmp/ixlevan-nginx/nginx.pid)" || true
  exit 0
fi
dotnet build "$site/../src" -o "$site/bin" >/dev/null
mkdir -p /tmp/ixlevan-nginx
sed "s|SITE|$site|" "$site/nginx.conf" > /tmp/ixlevan-nginx/nginx.conf
nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 > /tmp/ixlevan-nginx/mono.log 2>&1 &
nohup nginx -c /tmp/ixlevan-nginx/nginx.conf -e /tmp/ixlevan-nginx/error.log > /dev/null 2>&1 &
for i in $(seq 1 30); do
  case $(curl -s -o /dev/null -w "%{http_code}" http://127.0.0.1:8080/Default.aspx) in 000|502) sleep 1;; *) break;; esac
done
echo "http://127.0.0.1:8080/Default.aspx"
