#!/usr/bin/env bash
# ./run.sh NAME [args]: starts one program of bin/ as a user starts it, in this run environment:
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
mkdir -p "$HOME/.config/fontconfig"; cp "$root/fonts.conf" "$HOME/.config/fontconfig/"
xvfb=""
if [ -z "${DISPLAY:-}" ]; then
	n=99; while [ -e /tmp/.X$n-lock ]; do n=$((n+1)); done
	Xvfb :$n -screen 0 1280x1024x24 >/dev/null 2>&1 & xvfb=$!
	export DISPLAY=:$n; sleep 1
	echo "windows on DISPLAY=:$n"
fi
trap '[ -z "$xvfb" ] || kill $xvfb' EXIT
# stand_in NAME PORT ARGS: the stand-in server bin/NAME.exe, in the background and unless something listens on PORT;
# its output in run/NAME.log, its pid in run/NAME.pid
stand_in() {
	local stub=$1 port=$2; shift 2
	if ! (: <>"/dev/tcp/localhost/$port") 2>/dev/null; then
		setsid mono "$root/bin/$stub.exe" "$@" >>"$run/$stub.log" 2>&1 </dev/null &
		echo $! >"$run/$stub.pid"; sleep 2
	fi
}
case $name in
	MELRENEXConnectorService)
		# the EDI web service stand-in (stubs/EdiService) on EDI_PORT, with its data in run/edi; stop: kill its pid
		edi_port=${EDI_PORT:-8443}
		[ -d "$run/edi" ] || cp -r "$root/bin/EdiServiceData" "$run/edi"
		stand_in EdiService "$edi_port" "$edi_port" "$run/edi"
		# a first start writes the connector settings, pointing at the stand-in, as the panel's Save writes them
		if [ "$(csharp -e 'print(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2\authorization")?.GetValue("EDIWebServiceURL") == null)')" = True ]; then
			csharp -r:"$root/bin/TalbeNix.dll" >/dev/null <<-EOF
			using TalbeNix;
			SharedData.setDefaultValues(); SharedData.readConfigFile();
			var t = new System.Collections.Hashtable();
			t["authorization_state_ErrorCOnfig_repair"] = false; t["authorization_save"] = true; t["authorization_proxy_enabled"] = false;
			t["authorization_EDIWebServiceURL"] = "https://localhost:$edi_port/EdiWebService/EDIservice.asmx";
			t["authorization_loginID"] = "demo"; t["authorization_pass"] = "demo123";
			t["scheduler_active"] = true; t["scheduler_runningMode"] = "interval"; t["scheduler_runningTimeH"] = 0m; t["scheduler_runningTimeM"] = 1m;
			t["scheduler_Timer_config"] = new TimerConfig(); t["relations_basePath"] = "$run/base";
			t["ECLogger.logsBuffering"] = false; t["ECLogger.maxLogLength"] = 500m; t["ECLogger.maxLogLife"] = 21m;
			t["ECLogger.logger_activityPath"] = "$run/logs/a"; t["ECLogger.logger_activityFilePrefix"] = "activity"; t["ECLogger.logger_activityLevel"] = "INFO";
			t["ECLogger.logger_errorsPath"] = "$run/logs/e"; t["ECLogger.logger_errorsFilePrefix"] = "error"; t["ECLogger.logger_errorsLevel"] = "WARNING";
			t["ECLogger.logger_clientPath"] = "$run/logs/c"; t["ECLogger.logger_clientFilePrefix"] = "client"; t["ECLogger.logger_clientLevel"] = "WARNING";
			t["statusesCount"] = 100m; t["maxStatusesAge"] = 30m; t["documentsDeleteAge"] = 0m; t["StatusesRefresh"] = 1m; t["fileNameFormat"] = "0";
			t["GenerateStats"] = "0"; t["DeleteStatsAfter"] = 0; t["itemsVisibleCount"] = 100m;
			t["tcp_portNumber"] = (decimal)SharedData.tcp_portNumber; t["serviceTimeout"] = 120000m;
			SharedData.saveParametersToConfig(t, new System.Collections.Hashtable());
			EOF
		fi
		# mono-service refuses to start while a lock file is left by a process that died
		kill -0 "$(cat "$run/$name.lock" 2>/dev/null)" 2>/dev/null || rm -f "$run/$name.lock" "$run/$name.paused"
		mono-service -l:"$run/$name.lock" -d:"$root/bin" "$exe" "$@" ;;
	UpdateApplication)  # the watchdog's starter asks the update stand-in (stubs/UpdateService); stop: kill its pid
		update_port=${UPDATE_PORT:-8444}
		stand_in UpdateService "$update_port" "https://localhost:$update_port/" "$root/bin/UpdateServiceRelease" "$run/UpdateService.log"
		cd "$root/bin"; mono "$exe" "$@" ;;
	*)
		cd "$root/bin"; mono "$exe" "$@" ;;
esac
