#!/bin/bash
# Installs what the build and the tests need (Debian packages), builds the library, the example and
# the tests, and runs the tests under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -e /usr/include/X11/Xlib.h ]; then
    apt-get update
    apt-get install -y mono-devel libgdiplus xvfb xauth libx11-dev gcc make
fi
dotnet build example/FSLib.Windows.Example.csproj
dotnet build tests/FSLib.Windows.Tests/FSLib.Windows.Tests.csproj
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
    tests/FSLib.Windows.Tests/bin/Debug/net48/FSLib.Windows.Tests.dll -noappdomain -parallel none "$@" | tee /tmp/fslib-tests.log
status=${PIPESTATUS[0]}
# The closing line in the plain form: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/fslib-tests.log |
    awk '{ print "tests: " ($1 - $2 - $3 - $4) " passed, " ($2 + $3) " failed, " $4 " skipped" }'
exit $status
