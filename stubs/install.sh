#!/usr/bin/env bash
# Stand-in for the product's setup program (which is not part of this code): writes into the Mono registry of
# MONO_REGISTRY_PATH and the HOME of the caller what the setup writes on Windows: the service's registration
# (ImagePath), the updater's values, and the stand-in servers' TLS certificate with its trust.
# Usage: MONO_REGISTRY_PATH=... HOME=... stubs/install.sh BINDIR
set -eu
bin=$(cd "${1:?usage: install.sh BINDIR}" && pwd)
: "${MONO_REGISTRY_PATH:?}" "${HOME:?}"
EDI_PORT=${EDI_PORT:-8443}
UPDATE_PORT=${UPDATE_PORT:-8444}

# Registry: one C# line per key through Mono's csharp shell, so Mono writes its own registry format.
reg() { # reg KEY NAME VALUE [NAME VALUE ...]
	local key=$1; shift; local code="var k=Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"$key\");"
	while [ $# -ge 2 ]; do code="$code k.SetValue(\"$1\", @\"$2\");"; shift 2; done
	csharp -e "$code k.Close();"
}
reg 'SYSTEM\CurrentControlSet\Services\MELRENEXConnectorService' ImagePath "$bin/MELRENEXConnectorService.exe"
# The updater's values (006, 007, 009), its web service being the update stand-in on UPDATE_PORT, and no proxy.
# <ReadableProgName>_basepath, the install folder, as the setup's run of the migration wizard (004) writes it.
reg 'SOFTWARE\DalneRix\Updater' WebServiceName "https://localhost:$UPDATE_PORT/UPDATER_WEBSERVICE/Service1.asmx" \
	GroupId MELRENEX ClientId 01 ExecName FenriRen.exe ServiceName MELRENEXConnectorService \
	ServiceEName MELRENEXConnectorService.exe ReadableProgName MELRENEXConnector Interval 60000
reg 'SOFTWARE\DalneRix\MELRENEXConnector2\authorization' proxy_enabled False
reg 'SOFTWARE\DalneRix' MELRENEXConnector_basepath "$bin/"

# TLS: one self-signed certificate for localhost, served by Mono's HttpListener on each stand-in's port and
# trusted by Mono in this HOME.
tls=$HOME/.config/.mono/httplistener
mkdir -p "$tls"
if [ ! -f "$tls/localhost.pem" ]; then
	# Mono pads the key's private numbers to 256 bytes (the private exponent) and 128 (exponent1, exponent2 and the
	# coefficient), and its TLS library then refuses every handshake where that is longer than their DER integer
	# (as openssl prints it): made again until none is shorter
	until openssl genrsa 2048 2>/dev/null | tee "$tls/localhost.key" | openssl rsa -text -noout | awk '
		/^[a-zA-Z]/ { f = $1 } /^ / { n[f] += gsub(/[0-9a-f][0-9a-f]/, "&") }
		END { exit !(n["privateExponent:"] >= 256 && n["exponent1:"] >= 128 && n["exponent2:"] >= 128 && n["coefficient:"] >= 128) }'
	do :; done
	openssl req -x509 -key "$tls/localhost.key" -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
		-out "$tls/localhost.pem" 2>/dev/null
	cert-sync --quiet --user "$tls/localhost.pem" >/dev/null
fi
for port in $EDI_PORT $UPDATE_PORT; do
	openssl x509 -in "$tls/localhost.pem" -outform DER -out "$tls/$port.cer"
	openssl rsa -in "$tls/localhost.key" -outform PVK -pvk-none -out "$tls/$port.pvk" 2>/dev/null
done
