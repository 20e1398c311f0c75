#!/usr/bin/env bash
# Installs what the program needs (Mono, Xvfb, MariaDB), starts MariaDB and creates the database and
# user that the program's defaults name, with the tables of src/schema.sql and stubs/schema.sql.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v mysqld_safe >/dev/null || ! command -v xvfb-run >/dev/null \
    || ! ls /usr/lib/libgdiplus.so* >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel xvfb xauth mariadb-server libgdiplus
fi
if ! mysqladmin ping >/dev/null 2>&1; then
    (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql <<SQL
CREATE DATABASE IF NOT EXISTS superticker CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'Updater'@'localhost' IDENTIFIED BY 'CHANGE_ME';
CREATE USER IF NOT EXISTS 'Updater'@'127.0.0.1' IDENTIFIED BY 'CHANGE_ME';
GRANT ALL ON superticker.* TO 'Updater'@'localhost';
GRANT ALL ON superticker.* TO 'Updater'@'127.0.0.1';
SQL
mysql superticker < src/schema.sql
mysql superticker < stubs/schema.sql
