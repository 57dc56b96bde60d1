#!/bin/sh
# The start command: sets up the NVIDIA driver stand-in (setup-driver.sh, idempotent), then runs nHancer.exe under
# Mono from the stand-in's System32 folder (its working folder, see setup-driver.sh) with stubs/bin (xdg-open) first
# on PATH, on $DISPLAY or, when there is none, under xvfb-run -a. Arguments go to nHancer.exe.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
exe="$stubs/../nHancer/bin/Debug/net48/nHancer.exe"
"$stubs/setup-driver.sh"
cd "$HOME/.windows/system32"
export PATH="$stubs/bin:$PATH"
if [ -n "$DISPLAY" ]; then
	exec mono "$exe" "$@"
fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
