#!/usr/bin/env bash
# Talberex.Int.Dashboard: install, database, build, tests, start and stop.
#   bash run.sh test    install what is missing, start the database, build, run the tests
#   bash run.sh start   install what is missing, start the database and the host, print the addresses
#   bash run.sh stop    stop what start started
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
DATA=$ROOT/.data          # the project's PostgreSQL cluster (git-ignored), kept between starts
RUN=$ROOT/.run            # pids, logs and nginx's temp folders
PGPORT=5433
PGBIN=/usr/lib/postgresql/15/bin
mkdir -p "$RUN"

install() {
  local need=()
  command -v mono >/dev/null || need+=(mono-complete)
  command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
  command -v nginx >/dev/null || need+=(nginx-light)
  [ -x $PGBIN/initdb ] || need+=(postgresql)
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
  fi
}

database() {
  if [ ! -f "$DATA/pg/PG_VERSION" ]; then
    mkdir -p "$DATA/pg"; chown -R postgres "$DATA"
    echo talberex > "$DATA/pw"; chown postgres "$DATA/pw"
    su postgres -c "$PGBIN/initdb -D '$DATA/pg' -U talberex --pwfile='$DATA/pw' --auth-local=trust --auth-host=md5" >/dev/null
    NEW=1
  fi
  su postgres -c "$PGBIN/pg_ctl -D '$DATA/pg' -l '$DATA/pg.log' -o '-p $PGPORT -c listen_addresses=127.0.0.1 -k $DATA' -w status" >/dev/null 2>&1 ||
    su postgres -c "$PGBIN/pg_ctl -D '$DATA/pg' -l '$DATA/pg.log' -o '-p $PGPORT -c listen_addresses=127.0.0.1 -k $DATA' -w start" >/dev/null
  if [ "${NEW:-}" = 1 ]; then
    PGPASSWORD=talberex psql -h 127.0.0.1 -p $PGPORT -U talberex -d postgres -qc "CREATE DATABASE talberex"
    PGPASSWORD=talberex psql -h 127.0.0.1 -p $PGPORT -U talberex -d talberex -q -v ON_ERROR_STOP=1 -f src/Model/TalberexDB.sql
  fi
}

build() {
  dotnet build src -nologo -v q
  dotnet build stubs -nologo -v q
}

kill_recorded() {
  for name in nginx fastcgi stubs; do
    if [ -f "$RUN/$name.pid" ]; then kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true; rm -f "$RUN/$name.pid"; fi
  done
}

stop() {
  kill_recorded
  if [ -f "$DATA/pg/postmaster.pid" ]; then su postgres -c "$PGBIN/pg_ctl -D '$DATA/pg' -w stop" >/dev/null || true; fi
}

host() {
  # Mono's host can crash when bin/ changes under it, so it is started anew after a build.
  kill_recorded
  sleep 1
  # The stand-ins in stubs/ for the Balance service, Malindo Gateway, BRI and FCM (127.0.0.1:8091-8094).
  nohup mono stubs/bin/Debug/net48/Stubs.exe > "$RUN/stubs.out" 2>&1 &
  echo $! > "$RUN/stubs.pid"
  nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  nginx -p "$ROOT/" -c host/nginx.conf
  for i in $(seq 1 60); do
    curl -sf -o /dev/null "http://127.0.0.1:8080/Script/Master.svc?wsdl" && break
    sleep 1
  done
  echo "Services:"
  (cd src && ls Script/*.svc Script/Product/*.svc) | sed 's|^|  http://127.0.0.1:8080/|'
  echo "Stand-ins: Balance http://127.0.0.1:8091/Balance.svc, Malindo Gateway :8092, BRI :8093, FCM :8094 (records in .run/)"
}

case "${1:-}" in
  start)
    install; database; build; host
    ;;
  stop)
    stop
    ;;
  test)
    install; database; build; host
    dotnet test tests -nologo
    ;;
  *) echo "usage: bash run.sh test|start|stop"; exit 2 ;;
esac
