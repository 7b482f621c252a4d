/* Stand-in for the SAP HANA ODBC driver (HDBODBC), over Debian's MariaDB ODBC driver.
 * Linked against libmaodbc.so, so every ODBC entry point not defined here is MariaDB's.
 * SQLDriverConnectW maps the HANA connection keys (ServerNode=host:port, CS=schema) to MariaDB's
 * and starts the session with ANSI_QUOTES and, as HANA reads, READ COMMITTED; SQLExecDirectW and
 * SQLPrepareW turn HANA's "SELECT [DISTINCT] TOP n ..." into "SELECT [DISTINCT] ... LIMIT n" and give
 * each comment line "--text" the space after "--" that MariaDB needs. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <sql.h>
#include <sqlext.h>
#include <sqlucode.h>

static void *next(const char *name) { return dlsym(RTLD_NEXT, name); }

static size_t wlen(const SQLWCHAR *s, SQLINTEGER n) {
    size_t i = 0;
    if (n != SQL_NTS) return (size_t)n;
    while (s[i]) i++;
    return i;
}

/* UTF-16 to UTF-8 and back; the texts here are connection keys and SQL. */
static char *narrow(const SQLWCHAR *s, size_t n) {
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        unsigned c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) { c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00); }
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = 0xC0 | (c >> 6); *o++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *o++ = 0xE0 | (c >> 12); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xF0 | (c >> 18); *o++ = 0x80 | ((c >> 12) & 0x3F); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    *o = 0;
    return out;
}

static SQLWCHAR *widen(const char *s) {
    size_t n = strlen(s), k = 0;
    SQLWCHAR *out = calloc(n + 1, sizeof(SQLWCHAR));
    const unsigned char *p = (const unsigned char *)s;
    while (*p) {
        unsigned c = *p++;
        if (c >= 0xF0) { c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) { c -= 0x10000; out[k++] = 0xD800 + (c >> 10); out[k++] = 0xDC00 + (c & 0x3FF); }
        else out[k++] = (SQLWCHAR)c;
    }
    out[k] = 0;
    return out;
}

/* The value of key in a "k=v;k=v" string (case-insensitive key), or "" when absent. */
static void value_of(const char *cs, const char *key, char *out, size_t size) {
    size_t kl = strlen(key);
    const char *p = cs;
    out[0] = 0;
    while (*p) {
        while (*p == ';' || *p == ' ') p++;
        if (strncasecmp(p, key, kl) == 0 && p[kl] == '=') {
            const char *v = p + kl + 1, *e = strchr(v, ';');
            size_t n = e ? (size_t)(e - v) : strlen(v);
            if (n >= size) n = size - 1;
            memcpy(out, v, n);
            out[n] = 0;
            return;
        }
        p = strchr(p, ';');
        if (!p) return;
    }
}

SQLRETURN SQL_API SQLDriverConnectW(SQLHDBC hdbc, SQLHWND hwnd, SQLWCHAR *in, SQLSMALLINT inLength, SQLWCHAR *out,
                                    SQLSMALLINT outMax, SQLSMALLINT *outLength, SQLUSMALLINT completion) {
    SQLRETURN (*real)(SQLHDBC, SQLHWND, SQLWCHAR *, SQLSMALLINT, SQLWCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT) = next("SQLDriverConnectW");
    char *cs = narrow(in, wlen(in, inLength)), node[256], host[256], schema[256], uid[256], pwd[256], mapped[1400];
    value_of(cs, "ServerNode", node, sizeof node);
    value_of(cs, "CS", schema, sizeof schema);
    value_of(cs, "UID", uid, sizeof uid);
    value_of(cs, "PWD", pwd, sizeof pwd);
    strcpy(host, node);
    char *colon = strrchr(host, ':');
    const char *port = "3306";
    if (colon) { *colon = 0; port = colon + 1; }
    snprintf(mapped, sizeof mapped, "SERVER=%s;PORT=%s;DATABASE=%s;UID=%s;PWD=%s;INITSTMT=SET SESSION sql_mode='ANSI_QUOTES', tx_isolation='READ-COMMITTED'",
             host, port, schema, uid, pwd);
    free(cs);
    SQLWCHAR *w = widen(mapped);
    SQLRETURN rc = real(hdbc, hwnd, w, SQL_NTS, out, outMax, outLength, completion);
    free(w);
    return rc;
}

static int word_at(const char *s, const char *word) {
    size_t n = strlen(word);
    return strncasecmp(s, word, n) == 0 && !isalnum((unsigned char)s[n]) && s[n] != '_';
}

/* A copy of the SQL with "-- " for each line that starts with "--", and with "SELECT [DISTINCT] TOP n
 * rest" (after those comment lines) as "SELECT [DISTINCT] rest LIMIT n"; NULL when nothing changes. */
static char *as_mariadb(const char *sql) {
    size_t len = strlen(sql);
    char *out = malloc(len * 2 + 32), *o = out;
    int changed = 0, line_start = 1;
    for (const char *p = sql; *p; p++) {
        if (line_start && p[0] == '-' && p[1] == '-' && p[2] != ' ' && p[2] != '\n' && p[2]) {
            *o++ = '-'; *o++ = '-'; *o++ = ' ';
            p++;
            changed = 1;
            line_start = 0;
            continue;
        }
        *o++ = *p;
        if (*p == '\n') line_start = 1;
        else if (!isspace((unsigned char)*p)) line_start = 0;
    }
    *o = 0;
    /* the statement after the leading comment lines */
    char *p = out;
    for (;;) {
        while (isspace((unsigned char)*p)) p++;
        if (p[0] == '-' && p[1] == '-') { p = strchr(p, '\n'); if (!p) return changed ? out : (free(out), NULL); continue; }
        break;
    }
    if (!word_at(p, "SELECT")) goto done;
    p += 6;
    while (isspace((unsigned char)*p)) p++;
    if (word_at(p, "DISTINCT")) { p += 8; while (isspace((unsigned char)*p)) p++; }
    if (!word_at(p, "TOP")) goto done;
    char *top = p;
    p += 3;
    while (isspace((unsigned char)*p)) p++;
    char *digits = p;
    while (isdigit((unsigned char)*p)) p++;
    if (p == digits) goto done;
    char number[32];
    snprintf(number, sizeof number, "%.*s", (int)(p - digits), digits);
    memmove(top, p, strlen(p) + 1);
    size_t end = strlen(out);
    while (end > 0 && (isspace((unsigned char)out[end - 1]) || out[end - 1] == ';')) end--;
    sprintf(out + end, " LIMIT %s", number);
    changed = 1;
done:
    if (changed) return out;
    free(out);
    return NULL;
}

typedef SQLRETURN (*statement_fn)(SQLHSTMT, SQLWCHAR *, SQLINTEGER);

static SQLRETURN with_limit(const char *name, SQLHSTMT stmt, SQLWCHAR *text, SQLINTEGER length) {
    statement_fn real = (statement_fn)next(name);
    char *sql = narrow(text, wlen(text, length)), *mapped = as_mariadb(sql);
    free(sql);
    if (!mapped) return real(stmt, text, length);
    SQLWCHAR *w = widen(mapped);
    SQLRETURN rc = real(stmt, w, SQL_NTS);
    free(mapped);
    free(w);
    return rc;
}

SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT stmt, SQLWCHAR *text, SQLINTEGER length) {
    return with_limit("SQLExecDirectW", stmt, text, length);
}

SQLRETURN SQL_API SQLPrepareW(SQLHSTMT stmt, SQLWCHAR *text, SQLINTEGER length) {
    return with_limit("SQLPrepareW", stmt, text, length);
}
