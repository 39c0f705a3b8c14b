#!/bin/sh
# Builds PGM, ConfigTool and the tests, then runs the tests under Mono (Xvfb gives the forms a display).
set -e
cd "$(dirname "$0")"
for p in src/PGM/PGM.csproj src/ConfigTool/ConfigTool.csproj tests/PGM.Tests/PGM.Tests.csproj tests/ConfigTool.Tests/ConfigTool.Tests.csproj; do
    dotnet build "$p" -c Release -nologo -v q
done
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/PGM.Tests/bin/Release/net48/PGM.Tests.dll tests/ConfigTool.Tests/bin/Release/net48/ConfigTool.Tests.dll -noshadow
