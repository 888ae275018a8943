# 安装构建、运行所需的 Debian 包(已装则跳过), 并备好打印机; 由 test.sh、start.sh 引入
pkgs="mono-runtime libmono-system-windows-forms4.0-cil libmono-system-data4.0-cil libmono-system-xml-linq4.0-cil libmono-system-runtime4.0-cil xvfb xauth fonts-droid-fallback cups printer-driver-cups-pdf"
dpkg -s $pkgs >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $pkgs >/dev/null; }
# 打印机替身: CUPS 的 PDF 队列, 打印结果在 ~/PDF; Mono 的打印预览也要有打印机
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
for i in 1 2 3 4 5; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
