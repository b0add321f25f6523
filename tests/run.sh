#!/usr/bin/env bash
# Runs VpnSetup.exe as a user would, with a new empty phonebook.
export HOME=$(mktemp -d)
unset XDG_CONFIG_HOME
pbk=$HOME/.config/Microsoft/Network/Connections/Pbk
exe=bin/Debug/net48/VpnSetup.exe
passed=0 failed=0

# Runs the program and answers its message box.
run()
{
    timeout 30 mono $exe "$@" > "$HOME/out" & pid=$!
    win=$(timeout 20 xdotool search --sync --name "Ralnero VPN" | head -1) && xdotool windowfocus --sync "$win" key Return
    wait $pid; rc=$?; out=$(cat "$HOME/out")
}

# Counts the result of the check before it.
ok()
{
    if [ $? = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}

out=$(timeout 30 mono $exe a b)
[[ $out == *Usage:* ]] && [ ! -e "$pbk" ]; ok "two arguments"
out=$(timeout 30 mono $exe "" vpn.example.org Secret1)
[ $? = 231 ] && [[ $out == "ERROR: "* ]] && [ -z "$(ls "$pbk")" ]; ok "empty name"
run
[ $rc = 0 ] && [[ $out == *"VPN connection created successfully"* ]] && [ $(grep -cxF -e PhoneNumber=remote.gateway.example \
    -e VpnStrategy=L2tpOnly -e UsePreSharedKey=True -e UseLogOnCredentials=True -e "ClientPreSharedKey=<PRE-SHARED-KEY>" "$pbk/NorviRo") = 5 ]; ok "built-in VPN"
run NorviRo vpn.example.org Secret1
[ $rc = 0 ] && [ "$(grep -e ^Phone -e ^Client "$pbk/NorviRo")" = "PhoneNumber=vpn.example.org
ClientPreSharedKey=Secret1" ]; ok "given VPN replaces it"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
