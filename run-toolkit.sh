#!/usr/bin/env bash
# Starts the Deployment Toolkit under Mono against the licensing service stand-in, on the display
# that is set, or on a new Xvfb display (:98) where none is.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RenrivanLicensingToolkit -nologo -v quiet
export RENRIVAN_LICENSING_SERVICE=$(stubs/licensing-service/start.sh 8443)
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:98
  Xvfb "$DISPLAY" -screen 0 1024x768x24 >/dev/null 2>&1 &
  sleep 1
fi
exec mono RenrivanLicensingToolkit/bin/Debug/net48/RenrivanLicensingToolkit.exe
