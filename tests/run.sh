#!/usr/bin/env bash
# Runs the built program under mono with text put on the X clipboard by xclip.
# Needs an X display: run it as `xvfb-run -a bash tests/run.sh`.
cd "$(dirname "$0")/.."
dotnet build src -v quiet -nologo || exit 1
exe=src/bin/Debug/net48/ClippyReturns.exe
out=$(mktemp)
passed=0
failed=0

check()
{
    if [ "$2" = 0 ]
    then
        passed=$((passed + 1)); echo "ok: $1"
    else
        failed=$((failed + 1)); echo "FAIL: $1"; cat "$out"
    fi
}

# The job: each second the clipboard is read again and each wrong text is named.
printf 'first wrong text' | xclip -selection clipboard 2>/dev/null
timeout 6 mono "$exe" >"$out" 2>&1 &
sleep 3
printf 'second wrong text' | xclip -selection clipboard 2>/dev/null
wait $!
rc=$?
first=$(grep -nx 'Wrong Flag: first wrong text' "$out" | head -1 | cut -d: -f1)
second=$(grep -nx 'Wrong Flag: second wrong text' "$out" | head -1 | cut -d: -f1)
[ "$rc" = 124 ] && [ "$(head -1 "$out")" = 'Hello!' ] && [ -n "$first" ] && [ -n "$second" ] && [ "$first" -lt "$second" ]
check "wrong texts are named, each as it is copied" $?

# An empty clipboard is one more wrong text, not a crash.
printf '' | xclip -selection clipboard 2>/dev/null
timeout 3 mono "$exe" >"$out" 2>&1
rc=$?
[ "$rc" = 124 ] && grep -qx 'Wrong Flag: ' "$out"
check "an empty clipboard is a wrong flag, no crash" $?

rm -f "$out"
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
