#!/usr/bin/env bash
# Starts the stand-in web service on 127.0.0.1 (port WELVILIA_PORT, default 5123) if it is not running,
# with the app credentials it checks (WELVILIA_APPID / WELVILIA_SECRET, local defaults).
set -u
cd "$(dirname "$0")"
export WELVILIA_PORT=${WELVILIA_PORT:-5123}
export WELVILIA_APPID=${WELVILIA_APPID:-local-appid}
export WELVILIA_SECRET=${WELVILIA_SECRET:-local-secret}
answers() { curl -sf "http://127.0.0.1:$WELVILIA_PORT/api/v2/ping.jsp" >/dev/null 2>&1; }
if ! answers; then
  mkdir -p stubs/ApiServer/bin
  nohup dotnet run --project stubs/ApiServer -- --urls "http://127.0.0.1:$WELVILIA_PORT" >stubs/ApiServer/bin/apiserver.log 2>&1 &
  for _ in $(seq 1 120); do answers && break; sleep 0.5; done
  answers || { echo "the stand-in server did not start, see stubs/ApiServer/bin/apiserver.log" >&2; exit 1; }
fi
# Then runs the app (built first when missing or older than its sources), with the query server's
# address and the credentials; HTTP_PROXY sends the app's fixed http:// addresses to the stand-in.
export WELVILIA_SERVER="http://127.0.0.1:$WELVILIA_PORT/v2/query"
export HTTP_PROXY="http://127.0.0.1:$WELVILIA_PORT" http_proxy="http://127.0.0.1:$WELVILIA_PORT"
APP=001_WelviLia/bin/Debug/net10.0/WelviLia.dll
STAMP=001_WelviLia/bin/.built
if [ ! -f "$APP" ] || [ ! -f "$STAMP" ] || [ -n "$(find 001_WelviLia 002_CyvaLor stubs/WindowsRuntime -newer "$STAMP" -type f -not -path '*/obj/*' -not -path '*/bin/*' | head -1)" ]; then
  dotnet build 001_WelviLia/WelviLia.csproj -nologo -v q >/dev/null || { echo "the app did not build: dotnet build 001_WelviLia/WelviLia.csproj" >&2; exit 1; }
  touch "$STAMP"
fi
exec dotnet "$APP" "$@"
