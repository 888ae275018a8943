#!/bin/bash
# 启动账龄账户设置: bash scripts/start.sh 用户代码
set -e
cd "$(dirname "$0")/.."
EXTRA="cups printer-driver-cups-pdf" . scripts/install.sh
# 打印机替身: CUPS 的 PDF 队列, 打印结果在 ~/PDF
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
for i in 1 2 3 4 5; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
dotnet build src/Cwzz.csproj -v q -nologo
cd src/bin/Debug/net48
if [ -n "$DISPLAY" ]; then exec mono Cwzz.exe "$@"; else exec xvfb-run -a mono Cwzz.exe "$@"; fi
