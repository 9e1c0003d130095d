#!/usr/bin/env bash
# Device stand-in: plays the Pocket PC the program was written for. It makes the \Windows folder
# that holds the registration record, starts a 240x320 screen (Xvfb with a window manager) when
# there is no display, maps the device's font names, lets Mono take the program's backslash paths,
# and runs the given command, by default the built program.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p /Windows
export MONO_IOMAP=all
export FONTCONFIG_FILE="$here/fonts.conf"
if [ -z "${DISPLAY:-}" ]; then
  n=99
  while [ -e "/tmp/.X11-unix/X$n" ] || [ -e "/tmp/.X$n-lock" ]; do n=$((n + 1)); done
  Xvfb ":$n" -screen 0 240x320x24 -nolisten tcp >/dev/null 2>&1 &
  xvfb=$!
  export DISPLAY=":$n"
  for _ in $(seq 50); do [ -e "/tmp/.X11-unix/X$n" ] && break; sleep 0.1; done
  matchbox-window-manager -use_titlebar no >/dev/null 2>&1 &
  wm=$!
  trap 'kill $wm $xvfb 2>/dev/null' EXIT
fi
if [ $# -eq 0 ]; then
  set -- mono "$here/../src/bin/Debug/net48/SplashShopper.exe"
fi
"$@"
