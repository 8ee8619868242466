#!/usr/bin/env bash
# Starts the program under Mono with the stand-in XPV7 unit of stubs/native/ftd2xx.c.
# PUBLIC points at a folder holding Documents/Pacer Performance System/PPSConfig.ini, made from
# src/PPSConfig.ini when there is none. XPV7_STANDIN names the file of what the unit feels.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/src/PacerPerformanceSystem.csproj" -nologo -v q
export PUBLIC="${PUBLIC:-$HOME/PacerPublic}"
folder="$PUBLIC/Documents/Pacer Performance System"
mkdir -p "$folder"
[ -f "$folder/PPSConfig.ini" ] || cp "$here/src/PPSConfig.ini" "$folder/PPSConfig.ini"
export XPV7_STANDIN="${XPV7_STANDIN:-$here/stubs/xpv7-standin.txt}"
export MONO_IOMAP=all
exec mono "$here/src/bin/Debug/net48/PacerPerformanceSystem.exe"
