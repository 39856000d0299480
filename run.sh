#!/bin/bash
# ./run.sh test  - installs what is missing, starts the servers, runs the tests, stops the servers
# ./run.sh start - installs what is missing and serves http://127.0.0.1:8080/businfo.asmx until Ctrl-C
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run

stop() {
	kill $(jobs -p) 2>/dev/null || true
	wait
}

servers() {
	local need=
	for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server curl; do
		dpkg-query -W -f='${Status}' $p 2>/dev/null | grep -q 'ok installed' || need="$need $p"
	done
	if [ -n "$need" ]; then
		apt-get update -q
		DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
	fi
	dotnet build src -v q -nologo
	dotnet build stubs -v q -nologo -o "$RUN/stub"

	trap stop EXIT
	trap 'exit 130' INT TERM
	[ -d "$RUN/mariadb" ] || mariadb-install-db --user=root --datadir="$RUN/mariadb" >"$RUN/mariadb-install.log"
	mariadbd --user=root --datadir="$RUN/mariadb" --socket="$RUN/mariadb.sock" --skip-networking --log-error="$RUN/mariadb.log" &
	for i in $(seq 60); do mariadb -S "$RUN/mariadb.sock" -e 'SELECT 1' >/dev/null 2>&1 && break; sleep 1; done
	mariadb -S "$RUN/mariadb.sock" -e 'CREATE DATABASE IF NOT EXISTS DBmag CHARACTER SET utf8mb4'
	mariadb -S "$RUN/mariadb.sock" DBmag <DBmag.sql

	dotnet "$RUN/stub/SqlServerStandIn.dll" "Server=$RUN/mariadb.sock;Protocol=Unix;User ID=root;Database=DBmag" &
	fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
	nginx -p "$ROOT/" -c nginx.conf &
	for i in $(seq 60); do curl -sf -o /dev/null 'http://127.0.0.1:8080/businfo.asmx?WSDL' && return; sleep 1; done
	echo "the service did not start; see $RUN" >&2
	return 1
}

mkdir -p "$RUN"
case "$1" in
	test)
		servers
		mariadb -S "$RUN/mariadb.sock" DBmag <tests/data.sql
		dotnet test tests -nologo
		;;
	start)
		servers
		echo "Serving http://127.0.0.1:8080/businfo.asmx; Ctrl-C stops."
		wait
		;;
	*)
		echo "usage: $0 test|start" >&2
		exit 2
		;;
esac
