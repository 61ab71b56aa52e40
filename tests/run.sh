#!/bin/bash
# Each test runs the launcher on a fresh copy of bin/ with its own event log.
pass=0 fail=0 base=$(mktemp -d)
trap 'rm -rf "$base"' EXIT
fresh() { t=$(mktemp -d -p "$base"); mkdir "$t/bin"; cp bin/*.exe bin/*.dll "$t/bin"; export MONO_EVENTLOG_TYPE=local:$t/log; }
pos() { mono "$t/bin/Pos.exe" "$@" >"$t/out" 2>"$t/err"; rc=$?; }
installed() { find "$t/bin" -name '*.installed'; }
check() { if eval "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; cat "$t/out" "$t/err"; fi; }

fresh; pos
check "no arguments" '[ $rc = 0 ] && [ ! -s "$t/out" ] && [ ! -e "$t/log" ] && [ -z "$(installed)" ]'

fresh; rm "$t/bin/Common.dll"; pos INSTALL GUI=0
check "Common.dll missing" '[ $rc = 1 ] && [ ! -s "$t/err" ] && grep -qzr "Source: CHDPOS.*Common.dll" "$t/log"'

fresh; rm "$t/bin/SpecificDrivers.dll"; pos install /q GUI=0
check install '[ $rc = 0 ] && [ "$(cat "$t"/bin/{Common,VfpDitron}.installed)" = "/q GUI=0/q GUI=0" ] && [ ! -e "$t/bin/SpecificDrivers.installed" ] && [ -d "$t/log/Application/CHDPOS" ]'

fresh; pos INSTALL; pos UNINSTALL
check uninstall '[ $rc = 0 ] && [ -z "$(installed)" ]'

echo "$pass passed, $fail failed"
[ $fail = 0 ]
