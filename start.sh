#!/bin/sh
# Builds Adapter and starts it under Mono (in a virtual display when there is none).
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q Adapter/Adapter.csproj -o build
build=build
. stubs/env.sh
if [ -n "$DISPLAY" ]; then
    exec mono build/Adapter.exe
fi
exec xvfb-run -a mono build/Adapter.exe
