#!/usr/bin/env bash
# Builds the parts and the tests, runs all tests under Xvfb on mono, prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all LANG=pl_PL.UTF-8
dotnet build tests/Tests.csproj -nologo -v q || exit 1
out=tests/bin/Debug
# Mono's file dialogs keep their last folder under $HOME/.mono; one that is gone (an earlier clone) stops them with a
# message box, so the tests get a home of their own.
export HOME=$(mktemp -d)
trap 'rm -rf "$HOME"' EXIT
timeout 2700 xvfb-run -a mono "$out/xunit.console.exe" "$out/Tests.dll" -noshadow -xml "$out/results.xml" "$@"
rc=$?
if [ -f "$out/results.xml" ]; then
  python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print("xunit: %s passed, %s failed, %s skipped" % (a.get('passed'), int(a.get('failed')) + int(a.get('errors', 0)), a.get('skipped')))
PY
fi
exit $rc
