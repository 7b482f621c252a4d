#!/bin/bash
# Builds the HDBODBC stand-in (hdbodbc.c) into /usr/local/lib and registers it with unixODBC as
# the drivers HDBODBC and HDBODBC32. Needs gcc, odbc-mariadb and unixodbc-dev; run as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
madir=$(dirname "$(dpkg -L odbc-mariadb | grep '/libmaodbc\.so$' | head -1)")
gcc -shared -fPIC -O2 -o /usr/local/lib/libhdbodbc.so "$here/hdbodbc.c" \
    -L"$madir" -Wl,--no-as-needed -lmaodbc -Wl,-rpath,"$madir" -ldl
for name in HDBODBC HDBODBC32; do
    printf '[%s]\nDescription=HANA ODBC stand-in over MariaDB\nDriver=/usr/local/lib/libhdbodbc.so\n' "$name" > /tmp/$name.ini
    odbcinst -i -d -r -f /tmp/$name.ini >/dev/null || odbcinst -i -d -f /tmp/$name.ini >/dev/null
    rm -f /tmp/$name.ini
done
