/*
 * Stand-in for the Windows wininet.dll function InternetGetConnectedState, used by the network
 * link test (PopForm/netlink.cs), for running on Linux (built into libwininet.so beside
 * elvelia.exe). It reports "connected through a LAN" when an interface other than loopback is
 * up and running with an IPv4 or IPv6 address.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *lpdwFlags, int dwReserved)
{
    struct ifaddrs *list, *ifa;
    int connected = 0;
    if (getifaddrs(&list) == 0) {
        for (ifa = list; ifa != 0; ifa = ifa->ifa_next) {
            if (ifa->ifa_addr == 0)
                continue;
            if (ifa->ifa_addr->sa_family != AF_INET && ifa->ifa_addr->sa_family != AF_INET6)
                continue;
            if ((ifa->ifa_flags & IFF_LOOPBACK) || !(ifa->ifa_flags & IFF_UP) || !(ifa->ifa_flags & IFF_RUNNING))
                continue;
            connected = 1;
            break;
        }
        freeifaddrs(list);
    }
    if (lpdwFlags != 0)
        *lpdwFlags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
