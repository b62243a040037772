#!/usr/bin/env bash
# Builds the program, puts YTDL.exe (yt-dlp) and CONVERT.exe (ffmpeg) beside it as links to
# Debian's programs, and starts it with Mono. Needs a display (DISPLAY, for example Xvfb).
set -e
cd "$(dirname "$0")"
dotnet build src/MiniLoadNG.csproj -nologo -v q
out=src/bin/Debug/net48
ln -sf "$(command -v yt-dlp)" "$out/YTDL.exe"
ln -sf "$(command -v ffmpeg)" "$out/CONVERT.exe"
exec mono "$out/MiniLoadNG.exe" "$@"
