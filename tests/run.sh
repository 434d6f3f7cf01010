#!/bin/bash
# Checks the program's jobs through the built exe under Mono; needs a display (xvfb-run -a).
cd "$(dirname "$0")/.."
exe=$PWD/src/bin/Debug/net48/SetITHitWebDAVServerLicense.exe
title='^Registration wizard stand-in$'
tmp=$(mktemp -d)
pass=0 fail=0

check() # name got wanted
{
    if [ "$2" = "$3" ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1: got '$2', wanted '$3'"; fi
}

# close NAME: presses Return on a visible window whose name matches NAME; prints "closed"
close()
{
    local w=$(timeout 30 xdotool search --sync --onlyvisible --name "$1" | head -1)
    [ -n "$w" ] && xdotool windowfocus --sync "$w" key Return && echo closed
}

timeout 30 mono "$exe"; check "no command exits 1" $? 1
timeout 30 mono "$exe" unknown; check "unknown command exits 0" $? 0

timeout 60 mono "$exe" license & pid=$!
check "license shows the wizard's window" "$(close "$title")" closed
wait $pid; check "license exits 0 after the wizard" $? 0

cp "$exe" "$tmp/"
timeout 60 mono "$tmp/${exe##*/}" license & pid=$!
check "without the wizard DLL a message box shows" "$(close '^OK$')" closed
check "without the wizard DLL no wizard window shows" "$(xdotool search --name "$title")" ""
wait $pid; check "license exits 0 after the message box" $? 0

# The resolve handler, called from a host in another folder, loads the wizard DLL beside the exe.
cat > "$tmp/Host.cs" <<'CS'
using System;
using System.Reflection;

static class Host
{
    static void Main(string[] args)
    {
        var handler = Assembly.LoadFrom(args[0]).GetType("SetITHitWebDAVServerLicense.Program")
            .GetMethod("currentDomain_AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Static);
        var name = new ResolveEventArgs("ITHit.WebDAV.Server.Wizard, Version=9.9.9.9");
        Console.Write(((Assembly)handler.Invoke(null, new object[] { null, name })).Location);
    }
}
CS
mcs -out:"$tmp/Host.exe" "$tmp/Host.cs"
check "the resolve handler loads the DLL beside the exe" "$(cd "$tmp" && timeout 30 mono Host.exe "$exe")" "${exe%/*}/ITHit.WebDAV.Server.Wizard.dll"

rm -rf "$tmp"
echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
