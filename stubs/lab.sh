#!/usr/bin/env bash
# Stand-in for the radio network this PC would be plugged into. Run as root inside `unshare -n`:
# nothing leaves the namespace. radio0 is the PC's side of the radio's USB network link and
# radio0peer the radio's; the remote radios' CAI addresses (arguments, or the defaults below) and
# multicast live on lo. PNP_DEVICES names the device-manager file, one USB radio named radio0.
set -eu
: "${PNP_DEVICES:=/tmp/radio-lab-pnp.tsv}"
ip link set lo up
ip link add radio0 type veth peer name radio0peer
ip addr add 192.168.10.2/24 dev radio0
ip addr add 192.168.10.1/24 dev radio0peer
ip link set radio0 up
ip link set radio0peer up
ip route add default via 192.168.10.1 dev radio0
for address in "${@:-12.0.0.101 12.0.0.102 12.0.0.103}"; do
    for a in $address; do ip addr add "$a/32" dev lo; done
done
ip route add 224.0.0.0/4 dev lo
printf 'USB\\VID_0CAD&PID_1022\\1\tradio0\tUSB\n' > "$PNP_DEVICES"
