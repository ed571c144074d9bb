#!/usr/bin/env bash
# Starts the stand-in services (stubs/Services) in the background when nothing answers on their port yet,
# waits until they answer and prints the PID it started (nothing when they were already running).
# SERVICES_PORT (default 8531) is the port; SERVICES_EXE the built Services.exe (default: its bin/Debug).
dir="$(cd "$(dirname "$0")" && pwd)"
port="${SERVICES_PORT:-8531}"
exe="${SERVICES_EXE:-$dir/bin/Debug/net48/Services.exe}"
answers() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
answers && exit 0
if [ ! -f "$exe" ]; then
  dotnet build "$dir/Services.csproj" -nologo -clp:ErrorsOnly >&2 || exit 1
fi
MONO_IOMAP=all nohup mono "$exe" "$port" "$dir/../../postInstallFD/FactuDesk/CFDI/xslt" >"${TMPDIR:-/tmp}/factudesk-services-$port.log" 2>&1 &
pid=$!
for i in $(seq 1 60); do
  if answers; then echo "$pid"; exit 0; fi
  kill -0 "$pid" 2>/dev/null || break
  sleep 0.5
done
echo "stubs/Services did not start; see ${TMPDIR:-/tmp}/factudesk-services-$port.log" >&2
kill "$pid" 2>/dev/null
exit 1
