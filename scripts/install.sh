# 安装构建、运行所需的 Debian 包(已装则跳过); 由 test.sh、start.sh 引入, EXTRA 为附加的包
pkgs="mono-runtime libmono-system-windows-forms4.0-cil libmono-system-data4.0-cil libmono-system-xml-linq4.0-cil libmono-system-runtime4.0-cil xvfb xauth fonts-droid-fallback $EXTRA"
dpkg -s $pkgs >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $pkgs >/dev/null; }
