#!/bin/bash
# Starts the program: the company database (stubs/companydb, company SBODEMO if none is named),
# a databases.xml naming it as HANADB on localhost (when there is none yet), and the host stand-in
# with the web module at the URL given (default http://127.0.0.1:8080/). Run as root after the build.
set -e
root=$(cd "$(dirname "$0")/../.." && pwd)
db=${DB:-SBODEMO}
bash "$root/stubs/companydb/create.sh" "$db" b1user b1pass
conf=/usr/share/ALDERO/Services/databases.xml
if [ ! -f "$conf" ]; then
    mkdir -p "$(dirname "$conf")"
    cat > "$conf" <<XML
<?xml version="1.0" encoding="utf-8"?>
<DatabaseConfiguration>
  <Databases>
    <Database DatabaseName="$db" CompanyName="Demo company">
      <Server>localhost</Server>
      <Port>3306</Port>
      <SAPUsername>manager</SAPUsername>
      <SAPPassword>manager</SAPPassword>
      <Active>true</Active>
      <SQLUser>b1user</SQLUser>
      <SQLPassword>b1pass</SQLPassword>
      <Language>ln_English</Language>
      <SQLVersion>HANADB</SQLVersion>
    </Database>
  </Databases>
</DatabaseConfiguration>
XML
fi
export MONO_IOMAP=all
exec mono "$root/stubs/ServiceBroker/bin/Debug/net48/ServiceBroker.exe" "$@"
