#!/bin/bash
# Company database stand-in (SAP HANA is a server that can't be had here): starts MariaDB if it
# is not running, creates company database $1 (if missing; FRESH=1 drops it first) with SQL user
# $2 / password $3, and loads schema.sql into it. Run as root.
set -e
db=${1:-SBODEMO}; user=${2:-b1user}; pass=${3:-b1pass}
here=$(cd "$(dirname "$0")" && pwd)
if ! mysqladmin ping --silent >/dev/null 2>&1; then
    /etc/init.d/mariadb start >/dev/null 2>&1 || (mkdir -p /run/mysqld && chown mysql /run/mysqld && (mysqld_safe >/dev/null 2>&1 &))
    for i in $(seq 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
[ "$FRESH" = 1 ] && mysql -uroot -e "DROP DATABASE IF EXISTS \`$db\`"
if ! mysql -uroot -e "USE \`$db\`" >/dev/null 2>&1; then
    mysql -uroot -e "CREATE DATABASE \`$db\` CHARACTER SET utf8mb4"
    mysql -uroot --init-command="SET SESSION sql_mode='ANSI_QUOTES'" "$db" < "$here/schema.sql"
fi
mysql -uroot -e "CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$pass'; GRANT ALL ON \`$db\`.* TO '$user'@'localhost'"
