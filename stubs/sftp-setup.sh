#!/usr/bin/env bash
# Stand-in for the SFTP server the app uploads its log to: Debian's openssh-server on 127.0.0.1,
# as its own sshd (port MYOPIA_SFTP_PORT, default 47022) for one local user who may only use
# SFTP, chrooted to /srv/myopia-sftp, where /data/download is the user's. Installs and starts it
# when nothing listens there yet, then prints the settings SFTPHelper reads, for
#   eval "$(stubs/sftp-setup.sh)"
# When it can't (not root and no password-less sudo, no apt), it says why and prints nothing.
set -u
port=${MYOPIA_SFTP_PORT:-47022}
user=myopia-sftp
password=myopia-sftp-pw
root=/srv/myopia-sftp
fail() { echo "sftp-setup: $*; the log upload has no SFTP server" >&2; exit 1; }
sudo=""
[ "$(id -u)" -eq 0 ] || sudo="sudo -n"
if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
    if [ ! -x /usr/sbin/sshd ]; then
        $sudo apt-get install -y openssh-server >&2 ||
            { $sudo apt-get update >&2 && $sudo apt-get install -y openssh-server >&2; } ||
            fail "could not install openssh-server"
    fi
    id "$user" >/dev/null 2>&1 || $sudo useradd -M -d / -s /usr/sbin/nologin "$user" || fail "could not add user $user"
    echo "$user:$password" | $sudo chpasswd || fail "could not set the password of $user"
    $sudo mkdir -p "$root/data/download" /run/sshd && $sudo chown "$user" "$root/data/download" || fail "could not make $root"
    $sudo ssh-keygen -A >&2 || fail "could not make host keys"
    $sudo tee /etc/ssh/myopia-sftp.conf >/dev/null <<CONF || fail "could not write the sshd config"
Port $port
ListenAddress 127.0.0.1
PidFile /run/myopia-sftp.pid
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication no
UsePAM no
AllowUsers $user
ChrootDirectory $root
ForceCommand internal-sftp
Subsystem sftp internal-sftp
AllowTcpForwarding no
X11Forwarding no
CONF
    $sudo /usr/sbin/sshd -f /etc/ssh/myopia-sftp.conf || fail "could not start sshd on port $port"
fi
echo "export MYOPIA_SFTP_HOST=127.0.0.1 MYOPIA_SFTP_PORT=$port MYOPIA_SFTP_USER=$user MYOPIA_SFTP_PASSWORD=$password"
