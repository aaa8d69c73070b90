#!/usr/bin/env bash
# Stand-in database for SQL Server: starts MariaDB when it is not running, creates the database
# backend and its user, and loads db/schema.sql when that file exists.
set -e
cd "$(dirname "$0")/.."
if ! mariadb-admin ping --silent 2>/dev/null; then
	service mariadb start
fi
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS backend;
CREATE USER IF NOT EXISTS 'backend'@'localhost' IDENTIFIED BY 'backend_pw';
GRANT ALL ON backend.* TO 'backend'@'localhost';
SQL
if [ -f db/schema.sql ]; then
	mariadb backend < db/schema.sql
fi
