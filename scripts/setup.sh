#!/usr/bin/env bash
# Installs what AlreNix needs on this machine, starts MariaDB with the alrenix schema, and trusts the mail stand-in's certificate.
set -euo pipefail
cd "$(dirname "$0")/.."

packages="mono-complete xvfb xauth mariadb-server netcat-openbsd python3-aiosmtpd ca-certificates-mono openssl"
missing=""
for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

# MariaDB: root logs in over TCP with the empty password that src/AlreNix/Database.cs uses
service mariadb start
mariadb -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('')"
mariadb < src/AlreNix/alrenix.sql

# The mail stand-in's certificate for localhost, trusted by Mono through ca-certificates-mono
if [ ! -f /usr/local/share/ca-certificates/alrenix-mail.crt ]; then
  mkdir -p /etc/alrenix
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
    -keyout /etc/alrenix/mail.key -out /usr/local/share/ca-certificates/alrenix-mail.crt 2>/dev/null
  update-ca-certificates
fi
