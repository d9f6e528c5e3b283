# Sourced by start.sh and test.sh once $build names the build folder: lays out what Adapter
# finds on a Windows machine, using the stand-ins of this folder.
# - ffmpeg where the installer puts it: %LocalAppData%\Adapter\ffmpeg (ffmpeg.exe, avcodec-53.dll)
# - explorer.exe on PATH
# - GetTickCount of kernel32 for the crash reporter, through LD_PRELOAD
gcc -shared -fPIC -o "$build/libkernel32.so" stubs/kernel32/kernel32.c
ffmpeg_dir="$HOME/.local/share/Adapter/ffmpeg"
mkdir -p "$ffmpeg_dir"
cp stubs/ffmpeg/ffmpeg.exe "$ffmpeg_dir/ffmpeg.exe"
touch "$ffmpeg_dir/avcodec-53.dll"
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH" LD_PRELOAD="$PWD/$build/libkernel32.so"
