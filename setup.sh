#!/usr/bin/env bash
# Installs what QBTools needs on Debian (Mono to run the exe, MariaDB for the catalog database),
# starts MariaDB when it isn't running, and creates the database, the local user of App.config
# and the schema. Running it again does no harm.
set -e
cd "$(dirname "$0")"
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo

if ! command -v mono >/dev/null || ! command -v mysqld_safe >/dev/null; then
    $SUDO apt-get update
    $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mariadb-server
fi

if ! $SUDO mysqladmin ping >/dev/null 2>&1; then
    $SUDO mkdir -p /run/mysqld
    $SUDO chown mysql:mysql /run/mysqld
    $SUDO sh -c 'nohup mysqld_safe >/dev/null 2>&1 &'
    for i in $(seq 60); do
        $SUDO mysqladmin ping >/dev/null 2>&1 && break
        sleep 1
    done
fi

$SUDO mysql <<'SQL'
CREATE DATABASE IF NOT EXISTS catalog_db;
CREATE USER IF NOT EXISTS 'qbtools'@'127.0.0.1' IDENTIFIED BY 'qbtools';
GRANT ALL PRIVILEGES ON catalog_db.* TO 'qbtools'@'127.0.0.1';
SQL
$SUDO mysql catalog_db < src/db/schema.sql
