#!/usr/bin/env bash
# Starts the stand-in web service on 127.0.0.1 if it is not running.
set -u
cd "$(dirname "$0")"
PORT=${WELVILIA_PORT:-5123}
if ! (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then
  dotnet run --project stubs/ApiServer -- --urls "http://127.0.0.1:$PORT" >/dev/null 2>&1 &
fi
