#!/bin/bash
# 构建并运行测试, 最后一行为 "N passed, N failed"
set -eo pipefail
cd "$(dirname "$0")/.."
. scripts/install.sh
dotnet build tests/Tests.csproj -v q -nologo
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe"
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll --result=tests/bin/TestResult.xml | tee tests/bin/test.log || status=$?
sed -n 's/.*Passed: \([0-9]*\), Failed: \([0-9]*\).*/\1 passed, \2 failed/p' tests/bin/test.log
exit ${status:-0}
