#!/usr/bin/env bash
# Builds once, then runs every test in a process of its own (the game keeps static state).
set -u
cd "$(dirname "$0")/.."
dotnet build Archers.slnx -v q -nologo > /tmp/archers-build.log 2>&1 || { cat /tmp/archers-build.log; exit 1; }
project=tests/Archers.Tests/Archers.Tests.csproj
passed=0; failed=0
for test in $(dotnet test $project --no-build --list-tests -v q | sed -n 's/^    //p' | sed 's/(.*//' | sort -u); do
	if dotnet test $project --no-build -v q --filter "FullyQualifiedName=$test" > /tmp/archers-test.log 2>&1; then
		passed=$((passed + 1)); echo "PASS $test"
	else
		failed=$((failed + 1)); echo "FAIL $test"; tail -40 /tmp/archers-test.log
	fi
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
