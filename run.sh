#!/usr/bin/env bash
# ./run.sh start [file.sql ...]  build, then serve the site at http://127.0.0.1:8080/ until Ctrl-C
# ./run.sh test                  build, start the same with tests/data.sql, run the tests, stop
set -e
cd "$(dirname "$0")"
here=$(pwd)
mode=${1:-start}
shift || true
mkdir -p .run

dotnet build jalrirel/jalrirel.csproj
dotnet build valronex.FrameWork/example/example.csproj
dotnet build stubs/SqlServer/SqlServer.csproj -o .run/sqlserver
sql=(jalrirel/db/jalrirel.sql valronex.FrameWork/db/valronex.sql)
if [ "$mode" = test ]; then
	dotnet build tests/tests.csproj
	[ -f tests/data.sql ] && sql+=(tests/data.sql)
else
	sql+=("$@")
fi

pids=()
stop() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; }
trap stop EXIT
trap 'exit 130' INT TERM
wait_port() {
	for _ in $(seq 120); do
		(exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
		sleep 0.5
	done
	echo "nothing answers on port $1" >&2
	return 1
}

dotnet .run/sqlserver/SqlServer.dll 1433 "${sql[@]}" & pids+=($!)
wait_port 1433
fastcgi-mono-server4 /applications=/:"$here/jalrirel/src" /socket=tcp:127.0.0.1:9000 & pids+=($!)
wait_port 9000
nginx -p "$here/" -c nginx.conf & pids+=($!)
wait_port 8080

if [ "$mode" = test ]; then
	curl -s -o /dev/null http://127.0.0.1:8080/ || true
	runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
	set +e
	mono "$runner" tests/bin/Debug/net48/tests.dll
	exit $?
fi
echo "The site: http://127.0.0.1:8080/ (Ctrl-C stops it)"
wait
