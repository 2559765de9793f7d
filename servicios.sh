#!/bin/sh
# Inicia lo que CloudManager necesita en esta máquina (se puede correr varias veces):
# PostgreSQL con su base "cloudmanager", y el servidor de respaldo (OpenSSH en 127.0.0.1:6923, usuario backup-ftp).
set -e
cd "$(dirname "$0")"

service postgresql start
psql_pg() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -tAc "$1"; }
[ "$(psql_pg "SELECT 1 FROM pg_roles WHERE rolname = 'cloudmanager'")" = 1 ] ||
    psql_pg "CREATE ROLE cloudmanager LOGIN PASSWORD 'cloudmanager'"
[ "$(psql_pg "SELECT 1 FROM pg_database WHERE datname = 'cloudmanager'")" = 1 ] ||
    psql_pg "CREATE DATABASE cloudmanager OWNER cloudmanager"
PGPASSWORD=cloudmanager PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h localhost -U cloudmanager -d cloudmanager -f src/cloudmanager.sql

id backup-ftp >/dev/null 2>&1 || useradd -m -d /home/backup-ftp -s /bin/bash backup-ftp
echo 'backup-ftp:Respaldo2026' | chpasswd
ssh-keygen -A
mkdir -p /run/sshd
PID=/run/sshd-cloudmanager.pid
[ -f $PID ] && kill -0 "$(cat $PID)" 2>/dev/null ||
    /usr/sbin/sshd -o Port=6923 -o ListenAddress=127.0.0.1 -o PasswordAuthentication=yes -o PidFile=$PID
