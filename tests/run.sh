#!/usr/bin/env bash
# Runs RegisterDrivers as the README starts it, with a fresh TMPDIR a case.
cd "$(dirname "$0")/.."
app=$(mktemp -d)
dotnet build src/RegisterDrivers/RegisterDrivers -o "$app"
passed=0 failed=0

# $1 names the case: it passes when the program exits $2 and leaves one log that matches $3.
expect() {
	local tmp=$(mktemp -d) code log
	TMPDIR=$tmp PATH="$PWD/stubs:$PATH" dotnet "$app/RegisterDrivers.dll" >/dev/null
	code=$?
	log=$(cat "$tmp"/*)
	if [[ $code = $2 && $(ls "$tmp") = \\RegisterDriver-+([0-9_-]).log && $log == $3 ]]; then passed=$((passed + 1))
	else failed=$((failed + 1)); echo "FAIL: $1 (exit $code): $log"
	fi
}

touch "$app"/DORROMEX-HeartStation_{a,b}.inf
expect "two INF files are added" 0 "*_a.inf*_b.inf*Process Result = 0"
rm "$app"/*.inf
expect "no INF file fails" 1 "*Process Result = 1"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
