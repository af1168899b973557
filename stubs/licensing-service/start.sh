#!/usr/bin/env bash
# Starts the licensing service stand-in on https://localhost:PORT/ (default 8443) with a new
# self-signed certificate for localhost, which Mono is told to trust, and prints the address to
# put into RENRIVAN_LICENSING_SERVICE. The server's process id is written to $DIR/pid.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8443}
dir=${LICENSING_SERVICE_DIR:-/tmp/renrivan-licensing-service}
mkdir -p "$dir"
if [ ! -f "$dir/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=localhost/OU=$(date +%s%N)" \
    -addext "subjectAltName=DNS:localhost" -keyout "$dir/key.pem" -out "$dir/cert.pem" 2>/dev/null
  cert-sync --quiet --user "$dir/cert.pem" >/dev/null
fi
if [ -f "$dir/pid" ] && kill -0 "$(cat "$dir/pid")" 2>/dev/null; then
  kill "$(cat "$dir/pid")"
fi
python3 "$here/server.py" "$port" "$dir/cert.pem" "$dir/key.pem" >"$dir/log" 2>&1 &
echo $! >"$dir/pid"
for _ in $(seq 50); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.1
done
echo "https://localhost:$port/"
