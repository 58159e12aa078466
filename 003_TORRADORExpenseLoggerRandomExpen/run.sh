#!/usr/bin/env bash
# Builds RandomExpenseInserter and runs it once in its output folder, against the SQL Server
# stand-in on 127.0.0.1:1433 (started here, and stopped afterwards, when none is running).
set -e
cd "$(dirname "$0")/.."
./install.sh
dotnet build 003_TORRADORExpenseLoggerRandomExpen -nologo -v q -clp:ErrorsOnly >/dev/null
if ! (echo >/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
    python3 stubs/sqlserver/sqlserver.py >/dev/null &
    sqlserver=$!
    trap 'kill $sqlserver' EXIT
    for i in $(seq 50); do (echo >/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
fi
cd 003_TORRADORExpenseLoggerRandomExpen/bin/Debug
MONO_IOMAP=all mono TORRADOR.ExpenseLogger.RandomExpenseInserter.exe
