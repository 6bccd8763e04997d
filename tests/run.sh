#!/usr/bin/env bash
# Builds BinObjCleaner and runs it as a user does: in a terminal, in a tree to clean, with a key typed.
set -o pipefail
cd "$(dirname "$0")/.." || exit 1
t=$(mktemp -d) && trap 'chmod -R u+rwx "$t"; rm -rf "$t"' EXIT
dotnet build -o "$t/app" src/BinObjCleaner/BinObjCleaner >/dev/null || exit 1
w=$t/w
mkdir -p $w/P/bin/Debug/net10.0 $w/P/obj/Release $w/B/Bin/Release $w/D/bin/.x/y/debug $w/K/bin/x $w/Debug/z $w/src/bin/Debug $w/L/bin/Debug $w/N
touch $w/P/bin/Debug/net10.0/a.dll
chmod 000 $w/L/bin $w/N
# Unreadable folders need a user other than root.
[ $(id -u) = 0 ] && chown -R nobody "$t" && as="setpriv --reuid=nobody --regid=nogroup --clear-groups"
out=$(cd $w && printf x | timeout 120 $as script -qec "dotnet $t/app/BinObjCleaner.dll" /dev/null | tr -d '\r')
r=$? p=0 f=0
ok() { if "$@"; then p=$((p+1)); else f=$((f+1)); echo "failed: $*"; fi; }
for d in P/bin P/obj B/Bin D/bin src/bin; do ok test ! -e $w/$d; ok grep -q "Deleting $w/$d\$" <<<"$out"; done
for d in K/bin/x Debug/z src L/bin; do ok test -d $w/$d; done
for d in L/bin N; do ok grep -q "Access Denied: $w/$d\$" <<<"$out"; done
ok grep -Pzq "Cleaning Complete\nPress any key to exit\nx" <<<"$out"
ok test $r = 0
echo "$p passed, $f failed"
[ $f = 0 ]
