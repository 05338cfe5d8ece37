#!/usr/bin/env bash
# Stand-in for the radio network this PC would be plugged into. Run as root inside `unshare -n`:
# nothing leaves the namespace. radio0 is the PC's side of the radio's USB network link and
# radio0peer the radio's; radio1 is a second USB radio link whose radio does not answer (a second
# default route, through 192.168.11.1, gives that link its gateway). The remote radios' CAI
# addresses (arguments, or the defaults below) and multicast live on lo. PNP_DEVICES names the
# device-manager file, with the USB radios radio0 and radio1.
set -eu
: "${PNP_DEVICES:=/tmp/radio-lab-pnp.tsv}"
ip link set lo up
ip link add radio0 type veth peer name radio0peer
ip addr add 192.168.10.2/24 dev radio0
ip addr add 192.168.10.1/24 dev radio0peer
ip link set radio0 up
ip link set radio0peer up
ip route add default via 192.168.10.1 dev radio0
ip link add radio1 type veth peer name radio1peer
ip addr add 192.168.11.2/24 dev radio1
ip addr add 192.168.11.1/24 dev radio1peer
ip link set radio1 up
ip link set radio1peer up
ip route add default via 192.168.11.1 dev radio1 metric 100
for address in "${@:-12.0.0.101 12.0.0.102 12.0.0.103}"; do
    for a in $address; do ip addr add "$a/32" dev lo; done
done
ip route add 224.0.0.0/4 dev lo
printf 'USB\\VID_0CAD&PID_1022\\1\tradio0\tUSB\nUSB\\VID_0CAD&PID_1022\\2\tradio1\tUSB\n' > "$PNP_DEVICES"
