#!/usr/bin/env bash
# Builds everything and runs all tests under Mono, with the licensing service stand-in started and
# a display (Xvfb) where none is set. Prints the runner's summary line.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Security.sln -nologo -v quiet
export RENRIVAN_LICENSING_SERVICE=$(stubs/licensing-service/start.sh 8443)
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:97
  Xvfb "$DISPLAY" -screen 0 1024x768x24 >/dev/null 2>&1 &
  trap 'kill $! 2>/dev/null || true' EXIT
  sleep 1
fi
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
  tests/Security.Tests/bin/Debug/net48/Security.Tests.dll -noshadow "$@"
