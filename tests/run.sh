#!/usr/bin/env bash
# Runs VpnSetup.exe as a user would, with a new empty phonebook.
export HOME=$(mktemp -d)
unset XDG_CONFIG_HOME
pbk=$HOME/.config/Microsoft/Network/Connections/Pbk
passed=0 failed=0

# Runs the program and answers its message box.
run()
{
    timeout 30 mono bin/Debug/net48/VpnSetup.exe "$@" > "$HOME/out" & pid=$!
    win=$(timeout 20 xdotool search --sync --name "Ralnero VPN" | head -1) && xdotool windowfocus --sync "$win" key Return
    wait $pid; rc=$?; out=$(cat "$HOME/out")
}

check()
{
    if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}

run
check "built-in VPN" '[ $rc = 0 ] && [[ $out == *"VPN connection created successfully"* ]] && [ $(grep -cxF -e PhoneNumber=remote.gateway.example \
    -e VpnStrategy=L2tpOnly -e UsePreSharedKey=True -e UseLogOnCredentials=True -e "ClientPreSharedKey=<PRE-SHARED-KEY>" "$pbk/NorviRo") = 5 ]'
run
check "entry replaced" '[ $rc = 0 ] && [ $(grep -c PhoneNumber "$pbk/NorviRo") = 1 ]'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
