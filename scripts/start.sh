#!/bin/bash
# 启动账龄账户设置: bash scripts/start.sh 用户代码
set -e
cd "$(dirname "$0")/.."
. scripts/install.sh
dotnet build src/Cwzz.csproj -v q -nologo
cd src/bin/Debug/net48
if [ -n "$DISPLAY" ]; then exec mono Cwzz.exe "$@"; else exec xvfb-run -a mono Cwzz.exe "$@"; fi
