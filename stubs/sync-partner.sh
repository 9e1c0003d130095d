#!/usr/bin/env bash
# Desktop sync partner stand-in: the desktop program that syncs with the device is not here. This
# plays its side of the flag-file protocol against the running program: it creates the empty file
# "Sync" in the program's folder and waits for the byte the program writes (1 accepted, 0
# declined). On 1 the program has saved and released its data: the list files of FOLDER
# (SplashShopperList.xml, N.xml) are copied in, and deleting "Sync" lets the program reload.
# Use: sync-partner.sh FOLDER [PROGRAM_FOLDER]
set -eu
here=$(cd "$(dirname "$0")" && pwd)
from=${1:?folder with the list files to copy in}
dir=${2:-$here/../src/bin/Debug/net48}
flag="$dir/Sync"
: > "$flag"
for _ in $(seq 600); do
  [ -s "$flag" ] && break
  sleep 0.1
done
answer=$(od -An -tu1 -N1 "$flag" | tr -d ' ')
if [ "$answer" != "1" ]; then
  rm -f "$flag"
  echo "sync declined${answer:+ ($answer)}" >&2
  exit 1
fi
for f in "$from"/SplashShopperList.xml "$from"/[0-9]*.xml; do
  [ -e "$f" ] && cp "$f" "$dir/"
done
rm -f "$flag"
echo "sync done"
