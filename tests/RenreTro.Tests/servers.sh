#!/usr/bin/env bash
# Starts the servers the folder plug-in tests (PluginFolderTests.cs) read, on 127.0.0.1 only; running it again
# leaves running servers as they are.
#   FTP  127.0.0.1:2121 (vsftpd), anonymous, read-only, passive ports 40000-40100; its root is $DIR/ftp,
#        holding inbox/ with a1.txt, a2.txt, a3.txt (1024 bytes each) and b.log (2048 bytes).
#   SFTP 127.0.0.1:2222 (sshd, internal-sftp), user renretro, password renretro; $DIR/sftp/inbox holds the same files.
# DIR is /tmp/renretro-servers (the tests use the same path). Needs root (adds the user, starts the daemons).
set -euo pipefail
DIR=/tmp/renretro-servers
USER_NAME=renretro
PASSWORD=renretro

up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

mkdir -p "$DIR/empty" "$DIR/ftp/inbox" "$DIR/sftp/inbox" /run/sshd
chmod 755 "$DIR" "$DIR/empty" "$DIR/ftp" "$DIR/sftp"
for folder in "$DIR/ftp/inbox" "$DIR/sftp/inbox"; do
  for name in a1.txt a2.txt a3.txt; do head -c 1024 /dev/zero > "$folder/$name"; done
  head -c 2048 /dev/zero > "$folder/b.log"
done

id -u "$USER_NAME" >/dev/null 2>&1 || useradd -M -d "$DIR/sftp" -s /bin/sh "$USER_NAME"
echo "$USER_NAME:$PASSWORD" | chpasswd

if ! up 2121; then
  cat > "$DIR/vsftpd.conf" <<EOF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=2121
background=YES
anonymous_enable=YES
no_anon_password=YES
anon_root=$DIR/ftp
local_enable=NO
write_enable=NO
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=40000
pasv_max_port=40100
secure_chroot_dir=$DIR/empty
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
xferlog_enable=NO
vsftpd_log_file=$DIR/vsftpd.log
EOF
  /usr/sbin/vsftpd "$DIR/vsftpd.conf"
fi

if ! up 2222; then
  [ -f "$DIR/ssh_host_ed25519_key" ] || ssh-keygen -q -t ed25519 -N '' -f "$DIR/ssh_host_ed25519_key"
  cat > "$DIR/sshd_config" <<EOF
Port 2222
ListenAddress 127.0.0.1
HostKey $DIR/ssh_host_ed25519_key
PidFile $DIR/sshd.pid
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
AllowUsers $USER_NAME
Subsystem sftp internal-sftp
ForceCommand internal-sftp
EOF
  /usr/sbin/sshd -f "$DIR/sshd_config"
fi

for port in 2121 2222; do
  for _ in $(seq 50); do up "$port" && break; sleep 0.1; done
  up "$port" || { echo "servers.sh: nothing listens on 127.0.0.1:$port" >&2; exit 1; }
done
