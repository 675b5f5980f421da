#!/usr/bin/env bash
# Starts the example site on 127.0.0.1:PORT (argument, or $PORT, default 8080): Xvfb for
# System.Drawing, fastcgi-mono-server4 for ASP.NET, nginx in front. Ctrl-C (or TERM) stops all three.
set -euo pipefail
SITE="$(cd "$(dirname "$0")" && pwd)"
PORT="${1:-${PORT:-8080}}"
# Builds the site into bin/, unless EXAMPLE_NO_BUILD is set (a built copy of the site).
[ -n "${EXAMPLE_NO_BUILD:-}" ] || dotnet build "$SITE/Example.csproj"
RUN="$(mktemp -d)"
chmod 755 "$RUN"
PIDS=()
stop() { for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done; wait 2>/dev/null || true; rm -rf "$RUN"; }
trap stop EXIT
trap 'exit 0' INT TERM

Xvfb -displayfd 3 -screen 0 1024x768x24 -nolisten tcp 3>"$RUN/display" 2>"$RUN/xvfb.log" &
PIDS+=($!)
while [ ! -s "$RUN/display" ]; do sleep 0.1; done
export DISPLAY=":$(cat "$RUN/display")"

fastcgi-mono-server4 /applications=/:"$SITE" /socket=unix:"$RUN/fastcgi.sock" >"$RUN/fastcgi.log" 2>&1 &
PIDS+=($!)
while [ ! -S "$RUN/fastcgi.sock" ]; do sleep 0.1; done
chmod 666 "$RUN/fastcgi.sock"

sed -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" -e "s|@ROOT@|$SITE|g" "$SITE/nginx.conf" >"$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf" -p "$RUN" -e "$RUN/error.log" &
PIDS+=($!)
echo "Example site: http://127.0.0.1:$PORT/"
wait
