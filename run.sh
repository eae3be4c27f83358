#!/usr/bin/env bash
# ./run.sh NAME [args]: starts one program of bin/ as a user starts it, in the run environment of PLAN.md:
# MONO_IOMAP=all, Mono's registry and HOME under run/, the caller's DISPLAY or an Xvfb started here.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
name=${1:?"usage: ./run.sh NAME [args]   (NAME: an exe name of bin/ without .exe)"}; shift
exe=$root/bin/$name.exe
[ -f "$exe" ] || { echo "$name is not built (yet): build FrontEnd.sln first, or its part is not in the build"; exit 1; }
run=$root/run
export MONO_IOMAP=all MONO_REGISTRY_PATH=$run/registry HOME=$run/home
if [ ! -d "$MONO_REGISTRY_PATH" ]; then
	mkdir -p "$MONO_REGISTRY_PATH" "$HOME"
	"$root/stubs/install.sh" "$root/bin"    # a new run/ folder: what the setup program writes
fi
xvfb=""
if [ -z "${DISPLAY:-}" ]; then
	n=99; while [ -e /tmp/.X$n-lock ]; do n=$((n+1)); done
	Xvfb :$n -screen 0 1280x1024x24 >/dev/null 2>&1 & xvfb=$!
	export DISPLAY=:$n; sleep 1
	echo "windows on DISPLAY=:$n"
fi
trap '[ -z "$xvfb" ] || kill $xvfb' EXIT
case $name in
	MELRENEXConnectorService)
		mono-service -l:"$run/$name.lock" -d:"$root/bin" "$exe" "$@" ;;
	UpdateApplication)  # the watchdog's starter asks the update stand-in, which runs as long as the watchdog
		mono "$root/bin/UpdateService.exe" "https://localhost:${UPDATE_PORT:-8444}/" "$root/bin/UpdateServiceRelease" "$run/UpdateService.log" & stub=$!
		trap '[ -z "$xvfb" ] || kill $xvfb; kill $stub' EXIT
		cd "$root/bin"; mono "$exe" "$@" ;;
	*)
		cd "$root/bin"; mono "$exe" "$@" ;;
esac
