/*
 * Stand-in for Windows' local security policy store and the LSA functions of advapi32.dll
 * (ntsecapi.h): LsaOpenPolicy, LsaClose, LsaNtStatusToWinError, LsaEnumerateAccountRights,
 * LsaEnumerateAccountsWithUserRight, LsaLookupSids, LsaLookupNames2 and LsaFreeMemory.
 * Built as libadvapi32.so, which Mono loads for [DllImport("advapi32.dll")].
 *
 * The policy is the text file named by the environment variable LSA_POLICY_FILE, read when a
 * policy is opened: one "account: right, right" line per account. Account i (0-based) gets the
 * SID S-1-5-21-0-0-0-(1000+i) in the domain of the local machine. A name that starts with '*' is
 * the SID of a deleted account: it holds its rights, but no lookup maps it. Strings are UTF-16 as
 * LSA returns them; failures return the real NTSTATUS codes. Memory is cleared when it is freed.
 */
#include <errno.h>
#include <malloc.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef int32_t NTSTATUS;
typedef uint16_t WCHAR;

#define STATUS_SUCCESS               ((NTSTATUS)0x00000000)
#define STATUS_SOME_NOT_MAPPED       ((NTSTATUS)0x00000107)
#define STATUS_NO_MORE_ENTRIES       ((NTSTATUS)0x8000001A)
#define STATUS_INVALID_HANDLE        ((NTSTATUS)0xC0000008)
#define STATUS_INVALID_PARAMETER     ((NTSTATUS)0xC000000D)
#define STATUS_NO_MEMORY             ((NTSTATUS)0xC0000017)
#define STATUS_ACCESS_DENIED         ((NTSTATUS)0xC0000022)
#define STATUS_OBJECT_NAME_NOT_FOUND ((NTSTATUS)0xC0000034)
#define STATUS_NONE_MAPPED           ((NTSTATUS)0xC0000073)
#define RPC_NT_SERVER_UNAVAILABLE    ((NTSTATUS)0xC0020017)

#define SID_TYPE_USER 1
#define SID_TYPE_UNKNOWN 8
#define SID_SIZE 28 /* revision, count, authority[6], 5 sub-authorities */

typedef struct { uint16_t Length; uint16_t MaximumLength; WCHAR *Buffer; } LSA_UNICODE_STRING;
typedef struct { void *Sid; } LSA_ENUMERATION_INFORMATION;
typedef struct { LSA_UNICODE_STRING Name; void *Sid; } LSA_TRUST_INFORMATION;
typedef struct { uint32_t Entries; LSA_TRUST_INFORMATION *Domains; } LSA_REFERENCED_DOMAIN_LIST;
typedef struct { int32_t Use; LSA_UNICODE_STRING Name; int32_t DomainIndex; } LSA_TRANSLATED_NAME;
typedef struct { int32_t Use; void *Sid; int32_t DomainIndex; uint32_t Flags; } LSA_TRANSLATED_SID2;

typedef struct {
    WCHAR *name;          /* NUL-terminated */
    size_t rightCount;
    WCHAR **rights;       /* NUL-terminated each */
    unsigned char sid[SID_SIZE];
    int deleted;
} Account;

typedef struct {
    size_t count;
    Account *accounts;
    WCHAR domain[256];
    unsigned char domainSid[SID_SIZE];
} Policy;

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n]) n++;
    return n;
}

static WCHAR fold(WCHAR c)
{
    return (c >= 'a' && c <= 'z') ? (WCHAR)(c - 32) : c;
}

/* Compares a counted UTF-16 string with a NUL-terminated one, ignoring ASCII case. */
static int wequal(const LSA_UNICODE_STRING *a, const WCHAR *b)
{
    size_t n = a->Length / 2, i;
    if (a->Buffer == NULL || wlen(b) != n) return 0;
    for (i = 0; i < n; i++)
        if (fold(a->Buffer[i]) != fold(b[i])) return 0;
    return 1;
}

/* Decodes n bytes of UTF-8 into a new NUL-terminated UTF-16 string. */
static WCHAR *utf16(const char *s, size_t n)
{
    WCHAR *out = malloc((n + 1) * sizeof(WCHAR));
    size_t i = 0, o = 0;
    if (out == NULL) return NULL;
    while (i < n) {
        unsigned char c = (unsigned char)s[i];
        uint32_t cp;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        cp = extra ? (c & (0x3F >> extra)) : c;
        for (i++; extra > 0 && i < n; extra--, i++) cp = (cp << 6) | ((unsigned char)s[i] & 0x3F);
        if (cp >= 0x10000) {
            cp -= 0x10000;
            out[o++] = (WCHAR)(0xD800 | (cp >> 10));
            out[o++] = (WCHAR)(0xDC00 | (cp & 0x3FF));
        } else {
            out[o++] = (WCHAR)cp;
        }
    }
    out[o] = 0;
    return out;
}

static void makeSid(unsigned char *sid, int subCount, uint32_t rid)
{
    uint32_t sub[5] = { 21, 0, 0, 0, rid };
    memset(sid, 0, SID_SIZE);
    sid[0] = 1;
    sid[1] = (unsigned char)subCount;
    sid[7] = 5; /* SECURITY_NT_AUTHORITY */
    memcpy(sid + 8, sub, (size_t)subCount * 4);
}

static size_t sidLength(const unsigned char *sid)
{
    return 8 + (size_t)sid[1] * 4;
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && (**s == ' ' || **s == '\t')) (*s)++;
    while (*e > *s && ((*e)[-1] == ' ' || (*e)[-1] == '\t' || (*e)[-1] == '\r' || (*e)[-1] == '\n')) (*e)--;
}

static void freePolicy(Policy *p)
{
    size_t i, j;
    for (i = 0; i < p->count; i++) {
        for (j = 0; j < p->accounts[i].rightCount; j++) free(p->accounts[i].rights[j]);
        free(p->accounts[i].rights);
        free(p->accounts[i].name);
    }
    free(p->accounts);
    free(p);
}

/* Adds one "account: right, right" line to the policy; other lines are skipped. */
static int parseLine(Policy *p, const char *line)
{
    const char *colon = strchr(line, ':'), *s = line, *e = colon, *r;
    Account *a;
    if (colon == NULL) return 1;
    trim(&s, &e);
    if (s == e) return 1;
    a = realloc(p->accounts, (p->count + 1) * sizeof(Account));
    if (a == NULL) return 0;
    p->accounts = a;
    a = &p->accounts[p->count];
    memset(a, 0, sizeof(Account));
    if ((a->name = utf16(s, (size_t)(e - s))) == NULL) return 0;
    makeSid(a->sid, 5, 1000 + (uint32_t)p->count);
    a->deleted = *s == '*';
    p->count++;
    for (r = colon + 1; *r; ) {
        const char *end = strchr(r, ','), *rs = r, *re;
        WCHAR **rights;
        if (end == NULL) end = r + strlen(r);
        re = end;
        trim(&rs, &re);
        if (rs < re) {
            rights = realloc(a->rights, (a->rightCount + 1) * sizeof(WCHAR *));
            if (rights == NULL) return 0;
            a->rights = rights;
            if ((a->rights[a->rightCount] = utf16(rs, (size_t)(re - rs))) == NULL) return 0;
            a->rightCount++;
        }
        r = *end ? end + 1 : end;
    }
    return 1;
}

/* Is the counted name this machine ("", ".", "localhost" or the host name)? */
static int isLocal(const LSA_UNICODE_STRING *name, const WCHAR *host)
{
    static const WCHAR dot[] = { '.', 0 }, localhost[] = { 'l', 'o', 'c', 'a', 'l', 'h', 'o', 's', 't', 0 };
    return name->Length == 0 || wequal(name, dot) || wequal(name, localhost) || wequal(name, host);
}

NTSTATUS LsaOpenPolicy(LSA_UNICODE_STRING *systemName, void *objectAttributes, uint32_t desiredAccess,
                       void **policyHandle)
{
    const char *file = getenv("LSA_POLICY_FILE");
    char host[256] = { 0 }, line[4096];
    FILE *f;
    Policy *p;
    size_t i;
    (void)objectAttributes;
    (void)desiredAccess;
    if (policyHandle == NULL) return STATUS_INVALID_PARAMETER;
    *policyHandle = NULL;
    if ((p = calloc(1, sizeof(Policy))) == NULL) return STATUS_NO_MEMORY;
    gethostname(host, sizeof(host) - 1);
    for (i = 0; host[i] && i < 255; i++) p->domain[i] = (WCHAR)fold((WCHAR)(unsigned char)host[i]);
    makeSid(p->domainSid, 4, 0);
    if (systemName != NULL && !isLocal(systemName, p->domain)) {
        freePolicy(p);
        return RPC_NT_SERVER_UNAVAILABLE;
    }

    if (file == NULL || (f = fopen(file, "r")) == NULL) {
        int err = file == NULL ? ENOENT : errno;
        freePolicy(p);
        return err == EACCES ? STATUS_ACCESS_DENIED : STATUS_OBJECT_NAME_NOT_FOUND;
    }

    while (fgets(line, sizeof(line), f) != NULL) {
        if (!parseLine(p, line)) {
            fclose(f);
            freePolicy(p);
            return STATUS_NO_MEMORY;
        }
    }

    fclose(f);
    *policyHandle = p;
    return STATUS_SUCCESS;
}

NTSTATUS LsaClose(void *objectHandle)
{
    if (objectHandle == NULL) return STATUS_INVALID_HANDLE;
    freePolicy((Policy *)objectHandle);
    return STATUS_SUCCESS;
}

NTSTATUS LsaFreeMemory(void *buffer)
{
    if (buffer != NULL) memset(buffer, 0, malloc_usable_size(buffer));
    free(buffer);
    return STATUS_SUCCESS;
}

uint32_t LsaNtStatusToWinError(NTSTATUS status)
{
    switch ((uint32_t)status) {
    case STATUS_SUCCESS: return 0;                  /* ERROR_SUCCESS */
    case STATUS_SOME_NOT_MAPPED: return 1301;       /* ERROR_SOME_NOT_MAPPED */
    case STATUS_NO_MORE_ENTRIES: return 259;        /* ERROR_NO_MORE_ITEMS */
    case STATUS_INVALID_HANDLE: return 6;           /* ERROR_INVALID_HANDLE */
    case STATUS_INVALID_PARAMETER: return 87;       /* ERROR_INVALID_PARAMETER */
    case STATUS_NO_MEMORY: return 8;                /* ERROR_NOT_ENOUGH_MEMORY */
    case STATUS_ACCESS_DENIED: return 5;            /* ERROR_ACCESS_DENIED */
    case STATUS_OBJECT_NAME_NOT_FOUND: return 2;    /* ERROR_FILE_NOT_FOUND */
    case STATUS_NONE_MAPPED: return 1332;           /* ERROR_NONE_MAPPED */
    case 0xC000009A: return 1450;                   /* ERROR_NO_SYSTEM_RESOURCES */
    case RPC_NT_SERVER_UNAVAILABLE: return 1722;    /* RPC_S_SERVER_UNAVAILABLE */
    default: return 317;                            /* ERROR_MR_MID_NOT_FOUND */
    }
}

static Account *findBySid(Policy *p, const void *sid)
{
    size_t i;
    for (i = 0; sid != NULL && i < p->count; i++)
        if (memcmp(p->accounts[i].sid, sid, sidLength(p->accounts[i].sid)) == 0) return &p->accounts[i];
    return NULL;
}

/* The account a lookup maps the SID to; a deleted account's SID maps to none. */
static Account *lookupSid(Policy *p, const void *sid)
{
    Account *a = findBySid(p, sid);
    return a != NULL && !a->deleted ? a : NULL;
}

static int holds(const Account *a, const LSA_UNICODE_STRING *right)
{
    size_t j;
    if (right == NULL) return a->rightCount > 0;
    for (j = 0; j < a->rightCount; j++)
        if (wequal(right, a->rights[j])) return 1;
    return 0;
}

/* Fills target with a copy of source placed at *text, which then moves past it. */
static void putString(LSA_UNICODE_STRING *target, const WCHAR *source, char **text)
{
    size_t n = wlen(source);
    target->Buffer = (WCHAR *)*text;
    target->Length = (uint16_t)(n * 2);
    target->MaximumLength = (uint16_t)(n * 2 + 2);
    memcpy(*text, source, n * 2 + 2);
    *text += n * 2 + 2;
}

NTSTATUS LsaEnumerateAccountRights(void *policyHandle, void *accountSid, LSA_UNICODE_STRING **userRights,
                                   uint32_t *countOfRights)
{
    Policy *p = policyHandle;
    Account *a;
    size_t size, j;
    char *text;
    if (p == NULL) return STATUS_INVALID_HANDLE;
    *userRights = NULL;
    *countOfRights = 0;
    a = findBySid(p, accountSid);
    if (a == NULL || a->rightCount == 0) return STATUS_OBJECT_NAME_NOT_FOUND;
    size = a->rightCount * sizeof(LSA_UNICODE_STRING);
    for (j = 0; j < a->rightCount; j++) size += wlen(a->rights[j]) * 2 + 2;
    if ((*userRights = malloc(size)) == NULL) return STATUS_NO_MEMORY;
    text = (char *)(*userRights + a->rightCount);
    for (j = 0; j < a->rightCount; j++) putString(&(*userRights)[j], a->rights[j], &text);
    *countOfRights = (uint32_t)a->rightCount;
    return STATUS_SUCCESS;
}

NTSTATUS LsaEnumerateAccountsWithUserRight(void *policyHandle, LSA_UNICODE_STRING *userRight,
                                           void **enumerationBuffer, uint32_t *countReturned)
{
    Policy *p = policyHandle;
    LSA_ENUMERATION_INFORMATION *info;
    unsigned char *sids;
    size_t i, n = 0;
    if (p == NULL) return STATUS_INVALID_HANDLE;
    *enumerationBuffer = NULL;
    *countReturned = 0;
    for (i = 0; i < p->count; i++) n += holds(&p->accounts[i], userRight);
    if (n == 0) return STATUS_NO_MORE_ENTRIES;
    if ((info = malloc(n * (sizeof(LSA_ENUMERATION_INFORMATION) + SID_SIZE))) == NULL) return STATUS_NO_MEMORY;
    sids = (unsigned char *)(info + n);
    for (i = 0, n = 0; i < p->count; i++) {
        if (holds(&p->accounts[i], userRight)) {
            info[n].Sid = sids + n * SID_SIZE;
            memcpy(info[n].Sid, p->accounts[i].sid, SID_SIZE);
            n++;
        }
    }

    *enumerationBuffer = info;
    *countReturned = (uint32_t)n;
    return STATUS_SUCCESS;
}

/* The referenced domain list: the one local domain, in one buffer. */
static LSA_REFERENCED_DOMAIN_LIST *localDomain(Policy *p)
{
    size_t size = sizeof(LSA_REFERENCED_DOMAIN_LIST) + sizeof(LSA_TRUST_INFORMATION) + SID_SIZE + wlen(p->domain) * 2 + 2;
    LSA_REFERENCED_DOMAIN_LIST *list = malloc(size);
    char *text;
    if (list == NULL) return NULL;
    list->Entries = 1;
    list->Domains = (LSA_TRUST_INFORMATION *)(list + 1);
    list->Domains[0].Sid = list->Domains + 1;
    memcpy(list->Domains[0].Sid, p->domainSid, SID_SIZE);
    text = (char *)list->Domains[0].Sid + SID_SIZE;
    putString(&list->Domains[0].Name, p->domain, &text);
    return list;
}

/* The status of a lookup; when nothing was mapped, its buffers are freed and nothing is returned. */
static NTSTATUS lookupStatus(size_t mapped, size_t count, void **translated, LSA_REFERENCED_DOMAIN_LIST **referencedDomains)
{
    if (mapped == 0) {
        free(*translated);
        free(*referencedDomains);
        *translated = NULL;
        *referencedDomains = NULL;
        return STATUS_NONE_MAPPED;
    }

    return mapped < count ? STATUS_SOME_NOT_MAPPED : STATUS_SUCCESS;
}

NTSTATUS LsaLookupSids(void *policyHandle, uint32_t count, void **sids, LSA_REFERENCED_DOMAIN_LIST **referencedDomains,
                       LSA_TRANSLATED_NAME **names)
{
    static const WCHAR empty[] = { 0 };
    Policy *p = policyHandle;
    size_t size = count * sizeof(LSA_TRANSLATED_NAME), i, mapped = 0;
    char *text;
    if (p == NULL) return STATUS_INVALID_HANDLE;
    *referencedDomains = NULL;
    *names = NULL;
    for (i = 0; i < count; i++) {
        Account *a = lookupSid(p, sids[i]);
        size += (a ? wlen(a->name) : 0) * 2 + 2;
    }

    if ((*names = malloc(size)) == NULL || (*referencedDomains = localDomain(p)) == NULL) {
        free(*names);
        *names = NULL;
        return STATUS_NO_MEMORY;
    }

    text = (char *)(*names + count);
    for (i = 0; i < count; i++) {
        Account *a = lookupSid(p, sids[i]);
        (*names)[i].Use = a ? SID_TYPE_USER : SID_TYPE_UNKNOWN;
        (*names)[i].DomainIndex = a ? 0 : -1;
        putString(&(*names)[i].Name, a ? a->name : empty, &text);
        mapped += a != NULL;
    }

    return lookupStatus(mapped, count, (void **)names, referencedDomains);
}

/* Each translated SID is copied into the returned buffer, after the array, and is freed with it. */
NTSTATUS LsaLookupNames2(void *policyHandle, uint32_t flags, uint32_t count, LSA_UNICODE_STRING *names,
                         LSA_REFERENCED_DOMAIN_LIST **referencedDomains, LSA_TRANSLATED_SID2 **sids)
{
    Policy *p = policyHandle;
    size_t i, j, mapped = 0;
    (void)flags;
    if (p == NULL) return STATUS_INVALID_HANDLE;
    *referencedDomains = NULL;
    *sids = NULL;
    if ((*sids = calloc(count ? count : 1, sizeof(LSA_TRANSLATED_SID2) + SID_SIZE)) == NULL || (*referencedDomains = localDomain(p)) == NULL) {
        free(*sids);
        *sids = NULL;
        return STATUS_NO_MEMORY;
    }

    for (i = 0; i < count; i++) {
        Account *a = NULL;
        for (j = 0; j < p->count && a == NULL; j++)
            if (!p->accounts[j].deleted && wequal(&names[i], p->accounts[j].name)) a = &p->accounts[j];
        (*sids)[i].Use = a ? SID_TYPE_USER : SID_TYPE_UNKNOWN;
        (*sids)[i].Sid = a ? memcpy((unsigned char *)(*sids + count) + i * SID_SIZE, a->sid, SID_SIZE) : NULL;
        (*sids)[i].DomainIndex = a ? 0 : -1;
        mapped += a != NULL;
    }

    return lookupStatus(mapped, count, (void **)sids, referencedDomains);
}
