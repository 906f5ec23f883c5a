/* Stand-in for the native tracker library behind GoliathSimple.Implementation's
 * [DllImport("__Internal")] imports. Built by stubs/Stubs.csproj with gcc as lib__Internal.so
 * beside the program. Each event keeps its fields under its handle; Post appends one line
 * "Kind key=value ..." to the file named by GOLIATH_LOG (no file set: nothing is written).
 * Status codes: 0 success, 1 unknown handle, 2 the log could not be written. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdarg.h>

enum { OK = 0, UNKNOWN_HANDLE = 1, LOG_FAILED = 2 };

typedef struct field { char *key, *value; struct field *next; } field;
typedef struct event { const char *kind; field *fields; struct event *next; } event;

static event *live;

static event *create(const char *kind)
{
    event *ev = calloc(1, sizeof *ev);
    ev->kind = kind;
    ev->next = live;
    live = ev;
    return ev;
}

static int known(event *ev)
{
    for (event *e = live; e; e = e->next)
        if (e == ev) return 1;
    return 0;
}

static int set(event *ev, const char *key, const char *value)
{
    if (!known(ev)) return UNKNOWN_HANDLE;
    for (field *f = ev->fields; f; f = f->next)
        if (strcmp(f->key, key) == 0) { free(f->value); f->value = strdup(value ? value : "null"); return OK; }
    field *f = calloc(1, sizeof *f), **tail = &ev->fields;
    f->key = strdup(key ? key : "null");
    f->value = strdup(value ? value : "null");
    while (*tail) tail = &(*tail)->next;
    *tail = f;
    return OK;
}

static int setf(event *ev, const char *key, const char *format, ...) __attribute__((format(printf, 3, 4)));

static int setf(event *ev, const char *key, const char *format, ...)
{
    char buffer[64];
    va_list args;
    va_start(args, format);
    vsnprintf(buffer, sizeof buffer, format, args);
    va_end(args);
    return set(ev, key, buffer);
}

static int post(event *ev)
{
    if (!known(ev)) return UNKNOWN_HANDLE;
    const char *path = getenv("GOLIATH_LOG");
    if (!path || !*path) return OK;
    FILE *log = fopen(path, "a");
    if (!log) return LOG_FAILED;
    fputs(ev->kind, log);
    for (field *f = ev->fields; f; f = f->next) fprintf(log, " %s=%s", f->key, f->value);
    fputc('\n', log);
    return fclose(log) == 0 ? OK : LOG_FAILED;
}

static void destroy(event *ev)
{
    for (event **e = &live; *e; e = &(*e)->next)
        if (*e == ev) {
            *e = ev->next;
            for (field *f = ev->fields, *n; f; f = n) { n = f->next; free(f->key); free(f->value); free(f); }
            free(ev);
            return;
        }
}

#define KIND(K) \
    void *goliathSimple##K##Create(void) { return create(#K); } \
    int goliathSimple##K##SetLong(event *ev, const char *key, long long v) { return setf(ev, key, "%lld", v); } \
    int goliathSimple##K##SetInt(event *ev, const char *key, int v) { return setf(ev, key, "%d", v); } \
    int goliathSimple##K##SetDouble(event *ev, const char *key, double v) { return setf(ev, key, "%g", v); } \
    int goliathSimple##K##SetBoolean(event *ev, const char *key, int v) { return set(ev, key, v ? "true" : "false"); } \
    int goliathSimple##K##SetString(event *ev, const char *key, const char *v) { return set(ev, key, v); } \
    int goliathSimple##K##SetDate(event *ev, const char *key, const char *v) { return set(ev, key, v); } \
    int goliathSimple##K##SetDateComponents(event *ev, const char *key, int y, int m, int d) { return setf(ev, key, "%04d-%02d-%02d", y, m, d); } \
    int goliathSimple##K##SetDecimal(event *ev, const char *key, const char *v) { return set(ev, key, v); } \
    int goliathSimple##K##Post(event *ev) { return post(ev); } \
    void goliathSimple##K##Destroy(event *ev) { destroy(ev); }

#define TEXT(K, F) int goliathSimple##K##Set##F(event *ev, const char *v) { return set(ev, #F, v); }
#define FLAG(K, F) int goliathSimple##K##Set##F(event *ev, int v) { return set(ev, #F, v ? "true" : "false"); }

KIND(Init) KIND(ClientInit) KIND(Session) KIND(InAppPurchase) KIND(VirtualCurrencyPurchase)
KIND(Match) KIND(ConfigUpdate) KIND(PrivacyPolicyConsent)

TEXT(Init, ServerVersion) TEXT(Init, LoginType)
FLAG(ClientInit, DeviceCompromised) FLAG(ClientInit, NotificationsEnabled) FLAG(ClientInit, AdvertisingTrackingEnabled)
TEXT(ClientInit, PushToken) TEXT(ClientInit, ClientGameVersion) TEXT(ClientInit, FacebookId)
TEXT(ClientInit, FacebookIdForBusiness) TEXT(ClientInit, GooglePlusId) TEXT(ClientInit, GoogleGamerId)
TEXT(ClientInit, NorronorId) TEXT(ClientInit, DateOfBirth) TEXT(ClientInit, Gender) TEXT(ClientInit, Email)
TEXT(ClientInit, DisplayName) TEXT(ClientInit, NotificationId)
TEXT(InAppPurchase, EventId) TEXT(InAppPurchase, PurchaseValue) TEXT(InAppPurchase, ProductId)
TEXT(InAppPurchase, ProductFamily) TEXT(InAppPurchase, ProductSubFamily) TEXT(InAppPurchase, LocalCurrency)
TEXT(InAppPurchase, LocalPrice) TEXT(InAppPurchase, Receipt) TEXT(InAppPurchase, SignedReceipt)
TEXT(InAppPurchase, TransactionId)
TEXT(VirtualCurrencyPurchase, EventId) TEXT(VirtualCurrencyPurchase, CurrencyName)
TEXT(VirtualCurrencyPurchase, CurrencyAmount) TEXT(VirtualCurrencyPurchase, ProductId)
TEXT(VirtualCurrencyPurchase, ProductFamily) TEXT(VirtualCurrencyPurchase, ProductSubFamily)
TEXT(Match, MatchId)
int goliathSimpleMatchSetDuration(event *ev, long long v) { return setf(ev, "Duration", "%lld", v); }
TEXT(ConfigUpdate, NewVersion) TEXT(ConfigUpdate, OldVersion)
TEXT(PrivacyPolicyConsent, Step) TEXT(PrivacyPolicyConsent, ClickResult) TEXT(PrivacyPolicyConsent, Context)
