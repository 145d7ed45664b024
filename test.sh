#!/usr/bin/env bash
# Builds everything, starts the stand-in server, runs the tests under Mono and stops the server.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build TMS.sln || exit 1
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls http://127.0.0.1:8019 > server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 60); do (echo > /dev/tcp/127.0.0.1/8019) 2>/dev/null && break; sleep 1; done
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll | tee test.log
status=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' test.log | tail -1 | tr -dc '0-9,' )
IFS=, read -r total errors failed skipped <<< "$summary"
echo "$((${total:-0} - ${failed:-0} - ${skipped:-0})) passed, $((${failed:-0} + ${errors:-0})) failed"
exit $status
