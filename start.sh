#!/usr/bin/env bash
# Starts the program against the transmitter stand-in (stubs/Transmitter) in the folder run/, which
# holds CommParam.xml and the link COM1. Arguments go to the stand-in: [temperature] [humidity] [TH4|TH5].
# The stand-in reads "temperature humidity" lines from this terminal and stops when the program exits.
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q
dotnet build stubs/Transmitter -nologo -v q
mkdir -p run
gcc -shared -fPIC -o run/ptyshim.so stubs/ptyshim/ptyshim.c -ldl
cd run
rm -f COM1
mono ../stubs/Transmitter/bin/Debug/net48/Transmitter.exe 1 "$@" <&0 &
device=$!
trap 'kill $device' EXIT
while [ ! -L COM1 ]; do sleep 0.1; done
xvfb=
[ -n "$DISPLAY" ] || xvfb="xvfb-run -a"
LD_PRELOAD=$PWD/ptyshim.so $xvfb mono ../src/bin/Debug/net48/LANTALIO.exe
