#!/bin/bash
# Builds every part and runs the tests under Mono, in a virtual X display.
set -e
cd "$(dirname "$0")"
dotnet build measureApp.slnx
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export HOME="$(mktemp -d)"
set +e
xvfb-run -a -s "-screen 0 1024x768x24" mono "$runner" tests/bin/Debug/net48/tests.dll -xml "$HOME/results.xml"
rc=$?
python3 - "$HOME/results.xml" <<'PY'
import sys, xml.etree.ElementTree as E
a = E.parse(sys.argv[1]).getroot().find('assembly')
print("%s passed, %d failed" % (a.get('passed'), int(a.get('failed')) + int(a.get('errors'))))
PY
exit $rc
