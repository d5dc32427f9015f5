#!/bin/bash
# Stand-in for SQL Server (a host program with no build here): brings it up on this machine. Sets up a local Kerberos
# realm so that integrated logins get a ticket for MSSQLSvc/localhost:1433, creates each database from its script when
# its file is new, starts the TDS listener (bin/Debug/SqlServer.exe) in the background and returns once port 1433
# answers. Running it again leaves what runs. Data folder: ${RENRETRO_SQL_DATA:-/var/tmp/renretro-sqlserver}.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
data=${RENRETRO_SQL_DATA:-/var/tmp/renretro-sqlserver}
exe=$here/bin/Debug/SqlServer.exe
realm=RENRETRO.LOCAL
user=$(id -un)
sudo=$([ "$(id -u)" = 0 ] || echo sudo -E)
kdc=$data/kdc
export KRB5_KDC_PROFILE=$kdc/kdc.conf

[ -f "$exe" ] || { echo "start.sh: $exe is missing; build stubs/SqlServer/SqlServer.csproj first" >&2; exit 1; }
mkdir -p "$kdc"

# Packages, installed only if missing, and without starting their services.
missing=
for p in krb5-kdc krb5-admin-server krb5-user libsqlite3-0; do dpkg -s $p >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  if [ ! -e /usr/sbin/policy-rc.d ]; then
    trap '$sudo rm -f /usr/sbin/policy-rc.d' EXIT
    printf '#!/bin/sh\nexit 101\n' | $sudo tee /usr/sbin/policy-rc.d >/dev/null
    $sudo chmod +x /usr/sbin/policy-rc.d
  fi
  export DEBIAN_FRONTEND=noninteractive
  $sudo apt-get install -y -q $missing >/dev/null || { $sudo apt-get update -q >/dev/null; $sudo apt-get install -y -q $missing >/dev/null; }
fi

# The realm: clients read /etc/krb5.conf; the KDC's own settings and database stay in the data folder.
$sudo tee /etc/krb5.conf >/dev/null <<EOF
[libdefaults]
    default_realm = $realm
    dns_lookup_realm = false
    dns_lookup_kdc = false
    dns_canonicalize_hostname = false
    rdns = false
[realms]
    $realm = {
        kdc = 127.0.0.1
        admin_server = 127.0.0.1
    }
[domain_realm]
    localhost = $realm
EOF
cat > "$kdc/kdc.conf" <<EOF
[kdcdefaults]
    kdc_listen = 127.0.0.1:88
    kdc_tcp_listen = 127.0.0.1:88
[realms]
    $realm = {
        database_name = $kdc/principal
        key_stash_file = $kdc/stash
        acl_file = $kdc/kadm5.acl
    }
[logging]
    kdc = FILE:$kdc/kdc.log
EOF
if [ ! -f "$kdc/principal" ]; then
  touch "$kdc/kadm5.acl"
  kdb5_util create -s -r $realm -P "$(head -c 24 /dev/urandom | base64)" >/dev/null
  for p in "$user" MSSQLSvc/localhost:1433 MSSQLSvc/localhost; do kadmin.local -q "addprinc -randkey -clearpolicy $p@$realm" >/dev/null; done
  rm -f "$kdc/user.keytab"
  kadmin.local -q "ktadd -k $kdc/user.keytab $user@$realm" >/dev/null
fi
if ! { [ -f "$kdc/krb5kdc.pid" ] && $sudo kill -0 "$(cat "$kdc/krb5kdc.pid")" 2>/dev/null; }; then
  $sudo env KRB5_KDC_PROFILE="$KRB5_KDC_PROFILE" krb5kdc -P "$kdc/krb5kdc.pid"
fi
kinit -k -t "$kdc/user.keytab" "$user@$realm"

# The databases: the product's schema, then the hosts' databases of the stand-in.
failed=0
load() {   # <Database> <script>
  [ -f "$2" ] && [ ! -f "$data/$1.db" ] || return 0
  echo "start.sh: creating $1 from $2"
  mono "$exe" --data "$data" --load "$1" "$2" || { echo "start.sh: $1 was not created" >&2; rm -f "$data/$1.db"; failed=1; }
}
load RenreTro "$root/Zalvofen.RenreTro.Common.Database/Schema/RenreTro.sql"
for f in "$here"/databases/*.sql; do load "$(basename "$f" .sql)" "$f"; done

# The listener.
answers() { (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; }
if ! answers; then
  nohup mono "$exe" --data "$data" >>"$data/sqlserver.log" 2>&1 </dev/null &
  echo $! >"$data/sqlserver.pid"
  for i in $(seq 100); do answers && break; sleep 0.2; done
  answers || { echo "start.sh: the listener did not start, see $data/sqlserver.log" >&2; exit 1; }
fi
echo "start.sh: SQL Server stand-in up on 127.0.0.1:1433 (data and log in $data)"
exit $failed
