#!/usr/bin/env bash
# Builds RegisterDrivers into a fresh folder and runs it as the README starts it, with the pnputil stand-in.
cd "$(dirname "$0")/.."
app=$(mktemp -d)
dotnet build src/RegisterDrivers/RegisterDrivers -o "$app" || exit 1
passed=0 failed=0

# Runs the program with a fresh TMPDIR; sets code and log (the one log file's text, else empty).
run() {
	local tmp=$(mktemp -d)
	TMPDIR=$tmp PATH="$PWD/stubs:$PATH" dotnet "$app/RegisterDrivers.dll" >/dev/null
	code=$?
	local logs=("$tmp"/\\RegisterDriver-*.log)
	log=
	[ ${#logs[@]} = 1 ] && [ -f "$logs" ] && log=$(cat "$logs")
}

# Counts the status of the test just before it; $1 names the case.
check() {
	if [ $? = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1 (exit $code): $log"; fi
}

touch "$app/DORROMEX-HeartStation_a.inf" "$app/DORROMEX-HeartStation_b.inf"
run
[[ $code = 0 && $log == *HeartStation_a.inf*HeartStation_b.inf*"Process Result = 0" ]]
check "two INF files are added"

rm "$app"/*.inf
run
[[ $code = 1 && $log == *"Process Result = 1" ]]
check "no INF file fails"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
