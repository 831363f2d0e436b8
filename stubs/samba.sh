#!/usr/bin/env bash
# Stand-in directory server: provisions a fresh Samba Active Directory domain controller
# (Debian's samba package) into stubs/samba-data/ and starts its LDAP service on 127.0.0.1:389.
# Running it again stops the old server and starts afresh.
set -euo pipefail
REALM=TELVITRA.TEST
DOMAIN=TELVITRA
ADMIN_PASS='Adm1n-Pass!'
USER_PASS='Us3r-Pass!'
USERS="alice bob carol"
dir="$(cd "$(dirname "$0")" && pwd)/samba-data"

[ -f "$dir/samba.pid" ] && kill "$(cat "$dir/samba.pid")" 2>/dev/null && sleep 1
rm -rf "$dir"
samba-tool domain provision --targetdir="$dir" --realm=$REALM --domain=$DOMAIN \
	--server-role=dc --dns-backend=NONE --adminpass="$ADMIN_PASS" \
	--option="interfaces=lo" --option="bind interfaces only=yes" > "$dir.log" 2>&1
sed -i 's/^\[global\]$/&\n\tldap server require strong auth = no/' "$dir/etc/smb.conf"
for u in $USERS; do
	samba-tool user add "$u" "$USER_PASS" -s "$dir/etc/smb.conf" > /dev/null
done
setsid samba -i -M single -s "$dir/etc/smb.conf" --option="server services=ldap" >> "$dir.log" 2>&1 < /dev/null &
echo $! > "$dir/samba.pid"
for _ in $(seq 120); do
	ldapsearch -x -H ldap://127.0.0.1 -s base -b "" defaultNamingContext > /dev/null 2>&1 && exit 0
	sleep 1
done
echo "samba did not answer on 127.0.0.1:389" >&2; exit 1
