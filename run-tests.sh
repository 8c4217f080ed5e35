#!/usr/bin/env bash
# The test command: builds the solution, then runs every test under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Program.slnx -nologo -v q
export MONO_IOMAP=all
# The GraphQL stand-in (stubs/GraphQLServer) for the GraphQL tests: started on 127.0.0.1, stopped on exit.
GQL_PORT="${ONDOC_GRAPHQL_PORT:-5099}"
mono stubs/GraphQLServer/bin/Debug/net48/GraphQLServer.exe "$GQL_PORT" > /dev/null &
GQL_PID=$!
trap 'kill "$GQL_PID" 2>/dev/null || true' EXIT
for i in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$GQL_PORT") 2>/dev/null && break; sleep 0.2; done
export ONDOC_GRAPHQL_URI="http://127.0.0.1:$GQL_PORT/graphql"
# PostgreSQL for Database/OnDocOffice/Versandstrasse: started if down, role and database ondoc made once, schema loaded.
PG_VER="$(ls /usr/lib/postgresql | sort -V | tail -1)"
pg_ctlcluster "$PG_VER" main status > /dev/null 2>&1 || pg_ctlcluster "$PG_VER" main start
pg() { runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 "$@"; }
pg -tAc "select 1 from pg_roles where rolname = 'ondoc'" | grep -q 1 || pg -c "create role ondoc login password 'ondoc'"
pg -tAc "select 1 from pg_database where datname = 'ondoc'" | grep -q 1 || pg -c "create database ondoc owner ondoc"
PGPASSWORD=ondoc PGOPTIONS='-c client_min_messages=warning' psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U ondoc -d ondoc \
  -f src/Database/ondoc_schema.sql
export ONDOC_CONNECTIONSTRING="Host=127.0.0.1;Username=ondoc;Password=ondoc;Database=ondoc"
xvfb-run -a dotnet test Program.slnx --no-build -nologo
