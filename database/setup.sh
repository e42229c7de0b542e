#!/usr/bin/env bash
# Starts the local PostgreSQL 15 cluster when it is down, creates the role and database "sige"
# (password "sige") and applies functions.sql, schema.sql and portal.sql. Safe to run again: the scripts are idempotent.
set -euo pipefail
cd "$(dirname "$0")"
exec 9>/tmp/sige-database-setup.lock && flock 9   # one setup at a time on a shared machine
pg_lsclusters -h 15 main 2>/dev/null | grep -q online || pg_ctlcluster 15 main start 9>&-   # the server must not keep the lock
for i in $(seq 1 30); do su postgres -c "pg_isready -q" && break; sleep 1; done
psql_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAtX $*"; }
[ "$(psql_pg "-c \"select 1 from pg_roles where rolname='sige'\"")" = 1 ] || psql_pg "-c \"create role sige login password 'sige'\""
[ "$(psql_pg "-c \"select 1 from pg_database where datname='sige'\"")" = 1 ] || psql_pg "-c \"create database sige owner sige\""
cat functions.sql schema.sql portal.sql | su postgres -c "psql -v ON_ERROR_STOP=1 -qX -d sige" >/dev/null
echo "database sige ready"
