#!/bin/sh
# Builds Adapter and starts it under Mono, the way a user starts it on this machine.
# It first lays ffmpeg where the program looks for it (an installer's layout) and puts the
# stand-ins of stubs/ in reach: explorer.exe on PATH, GetTickCount through LD_PRELOAD.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q 001_adapter/Adapter.csproj -o build
gcc -shared -fPIC -o build/libkernel32.so stubs/kernel32/kernel32.c
ffmpeg_dir="$HOME/.local/share/Adapter/ffmpeg"
mkdir -p "$ffmpeg_dir"
cp stubs/ffmpeg/ffmpeg.exe "$ffmpeg_dir/ffmpeg.exe"
touch "$ffmpeg_dir/avcodec-53.dll"
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH" LD_PRELOAD="$PWD/build/libkernel32.so"
if [ -n "$DISPLAY" ]; then
    exec mono build/Adapter.exe
fi
exec xvfb-run -a mono build/Adapter.exe
