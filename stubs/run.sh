#!/bin/sh
# Starts InfoWriter against the camera stand-in (stubs/camera), after dotnet build, from the
# project's root, with an X display (xvfb-run -a sh stubs/run.sh). All of it runs in a private
# network namespace with only loopback up; for this run the broadcast-address setting points
# at the stand-in's address, 127.0.0.2. The INI files are made in the working directory.
set -e
program=$(mktemp -d)
cp bin/Debug/net48/* "$program"
sed -i 's|<value>255.255.255.255</value>|<value>127.0.0.2</value>|' "$program/InfoWriter.exe.config"
exec unshare -n sh -c "ip link set lo up && { mono stubs/camera/bin/Debug/net48/Camera.exe 127.0.0.2 & sleep 1; mono '$program/InfoWriter.exe'; kill \$!; }"
