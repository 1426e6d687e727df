#!/usr/bin/env bash
# Builds DalreVan, starts the IP web service stand-in (stubs/LocalDataServer), then runs the
# program under Mono from its own folder, with the explorer.exe and notepad.exe stand-ins
# (stubs/bin) on the PATH. Arguments go to the stand-in server: [address] [data folder].
set -e
top=$(cd "$(dirname "$0")" && pwd)
dotnet build "$top/DalreVan.slnx" -v q -nologo
mono "$top/stubs/LocalDataServer/bin/Debug/net48/LocalDataServer.exe" "$@" &
server=$!
trap 'kill $server' EXIT
sleep 3
cd "$top/src/bin/Debug/net48"
PATH="$top/stubs/bin:$PATH" LANG=pt_PT.UTF-8 mono DalreVan.exe
