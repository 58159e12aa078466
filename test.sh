#!/usr/bin/env bash
# Installs what is missing, builds everything and runs all tests under Mono; the last line reads
# "N passed, N failed".
set -e
cd "$(dirname "$0")"
./install.sh
dotnet build TORRADOR.slnx -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
# the SQL Server stand-in on 127.0.0.1:1433, on an empty data folder of its own
sqldata=$(mktemp -d)
python3 stubs/sqlserver/sqlserver.py --data "$sqldata" --log "$sqldata/requests.log" >/dev/null &
sqlserver=$!
for i in $(seq 50); do (echo >/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
# the web app on 127.0.0.1:8080, unconfigured: its Web.config, which setup writes, is put back after
cp 007_TORRADOR/Web.config "$sqldata/Web.config"
trap './web.sh stop >/dev/null; cp "$sqldata/Web.config" 007_TORRADOR/Web.config; kill $sqlserver 2>/dev/null; rm -rf "$sqldata"' EXIT
./web.sh start
export MONO_IOMAP=all
set +e
mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Debug/TORRADOR.Tests.dll | tee test-output.log
status=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' test-output.log | tail -1)
if [ -z "$summary" ]; then
    echo "0 passed, 1 failed"
    exit 1
fi
read total errors failed skipped <<<"$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit $status
