/*
 * STAND-IN, not Microsoft's wininet.dll: the one WinINet call the app makes,
 * InternetGetConnectedState, for Mono on Linux. Mono loads it in place of
 * wininet.dll next to the app (by the name it probes, libwininet.so).
 * It answers from the machine's own interfaces: connected (TRUE, flag
 * INTERNET_CONNECTION_LAN) when an interface other than loopback is up and
 * has an address, else FALSE.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(unsigned int *flags, unsigned int reserved)
{
    struct ifaddrs *list, *i;
    int connected = 0;
    (void)reserved;
    if (getifaddrs(&list) != 0)
        return 0;
    for (i = list; i != NULL; i = i->ifa_next)
        if (i->ifa_addr != NULL && (i->ifa_flags & IFF_UP) && !(i->ifa_flags & IFF_LOOPBACK))
            connected = 1;
    freeifaddrs(list);
    if (flags != NULL)
        *flags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
