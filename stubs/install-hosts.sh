#!/bin/bash
# Installs host-program (the stand-in for the Windows programs the program starts) at the
# paths the runtime maps c:\program files\...\iexplore.exe, googleearth.exe, notepad.exe and
# calc.exe to on Linux. Run as root.
set -e
src="$(cd "$(dirname "$0")" && pwd)/host-program"
for p in "/program files/internet explorer/iexplore.exe" \
         "/program files/google/google earth/googleearth.exe" \
         "/windows/notepad.exe" \
         "/windows/system32/calc.exe"; do
    mkdir -p "$(dirname "$p")"
    install -m 755 "$src" "$p"
    echo "installed $p"
done
