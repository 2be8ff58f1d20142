#!/usr/bin/env bash
# Builds the Game stand-in and packs it in a zip, serves it with the server stand-in on
# 127.0.0.1:8642 (runtime.config's address), boots the launcher on the example host for
# SECONDS (default 10), then stops the server. Usage: bash example/start.sh [SECONDS]
set -euo pipefail
cd "$(dirname "$0")/.."
game=example/bin/game
dotnet build stubs/Game -o "$game" -v q --nologo
rm -f "$game/Game.zip" && python3 -m zipfile -c "$game/Game.zip" "$game/Game.dll"
dotnet build example -v q --nologo && dotnet build stubs/GameServer -v q --nologo
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 8642 "$game/Game.zip" &
trap 'kill $!' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll "${1:-10}"
