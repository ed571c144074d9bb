#!/usr/bin/env bash
# Builds FactuDesk and runs all its tests under Mono, then prints "N passed, N failed".
# Starts Xvfb when DISPLAY is unset, and the stand-in services (stubs/Services) when they are not running.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
pids=()
trap 'for p in "${pids[@]}"; do kill "$p" 2>/dev/null; done' EXIT

if ! dotnet build FactuDesk.sln -nologo -clp:ErrorsOnly; then
  echo "0 passed, 1 failed"; exit 1
fi
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :97 -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 & pids+=($!)
  export DISPLAY=:97
  sleep 1
fi
if [ -f stubs/Services/start.sh ]; then
  pid=$(bash stubs/Services/start.sh) && [ -n "$pid" ] && pids+=($pid)
fi

runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
mono "$runner" tests/FactuDesk.Tests/bin/Debug/net48/FactuDesk.Tests.dll -parallel none "$@" 2>&1 | tee "$log"
summary=$(grep -E "Total: [0-9]+" "$log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
if [ -z "$summary" ]; then total=0; failed=1; errors=0; skipped=0; fi
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
