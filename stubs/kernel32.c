/*
 * Stand-in for the Windows INI functions of kernel32 (GetPrivateProfileStringW,
 * GetPrivateProfileIntW and WritePrivateProfileStringW), used when the code runs on Linux under
 * Mono, which loads it as libkernel32.so from the program's folder. Strings come in as UTF-16
 * (CharSet.Unicode); the file itself is read and written as UTF-8. Section and key names match
 * without regard to case, and a '\' in a path stands for '/'.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef uint16_t utf16;

/* A new UTF-8 copy of a UTF-16 string. */
static char *to_utf8(const utf16 *s)
{
    size_t n = 0, i, o = 0;
    char *out;
    while (s[n]) n++;
    out = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | c >> 6);
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | c >> 12);
            out[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | c >> 18);
            out[o++] = (char)(0x80 | (c >> 12 & 0x3F));
            out[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

/* Decodes len bytes of UTF-8 into out, which has room for len units; returns the unit count. */
static size_t from_utf8(const char *s, size_t len, utf16 *out)
{
    size_t i = 0, o = 0;
    while (i < len) {
        unsigned char b = (unsigned char)s[i++];
        uint32_t c = b;
        int extra = b < 0x80 ? 0 : (b & 0xE0) == 0xC0 ? 1 : (b & 0xF0) == 0xE0 ? 2 : 3;
        if (extra)
            c = b & (0x3F >> extra);
        while (extra-- > 0 && i < len)
            c = c << 6 | ((unsigned char)s[i++] & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            out[o++] = (utf16)(0xD800 + (c >> 10));
            out[o++] = (utf16)(0xDC00 + (c & 0x3FF));
        } else {
            out[o++] = (utf16)c;
        }
    }
    return o;
}

static char *to_path(const utf16 *file)
{
    char *path = to_utf8(file), *p;
    for (p = path; *p; p++)
        if (*p == '\\') *p = '/';
    return path;
}

/* The whole file, NUL-terminated, or NULL when it cannot be read. */
static char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *text;
    long size;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc((size_t)size + 1);
    *len = fread(text, 1, (size_t)size, f);
    text[*len] = 0;
    fclose(f);
    return text;
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && isspace((unsigned char)**s)) (*s)++;
    while (*e > *s && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int same_name(const char *s, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - s) == n && strncasecmp(s, name, n) == 0;
}

struct spot {
    const char *line, *line_end;   /* the key's line, without its line break */
    const char *value, *value_end; /* its value, without surrounding blanks */
    const char *section_end;       /* after the section's last line; NULL when there is none */
};

/* Looks for the key in the first section of that name; returns 1 when it is there. */
static int find_key(const char *text, const char *end, const char *section, const char *key,
                    struct spot *at)
{
    const char *p = text;
    int in_section = 0;
    memset(at, 0, sizeof *at);
    while (p < end) {
        const char *nl = memchr(p, '\n', (size_t)(end - p));
        const char *next = nl ? nl + 1 : end;
        const char *s = p, *e = nl ? nl : end;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *close = memchr(s, ']', (size_t)(e - s));
            const char *ns = s + 1, *ne = close ? close : e;
            trim(&ns, &ne);
            in_section = !at->section_end && same_name(ns, ne, section);
            if (in_section) at->section_end = next;
        } else if (in_section && s < e) {
            const char *eq = memchr(s, '=', (size_t)(e - s));
            if (*s != ';' && eq) {
                const char *ks = s, *ke = eq;
                trim(&ks, &ke);
                if (same_name(ks, ke, key)) {
                    at->line = p;
                    at->line_end = nl ? nl : end;
                    at->value = eq + 1;
                    at->value_end = e;
                    trim(&at->value, &at->value_end);
                    return 1;
                }
            }
            at->section_end = next;
        }
        p = next;
    }
    return 0;
}

/* Reads the file into *text (NULL when missing); returns 1 and fills *at when the key is there. */
static int lookup(const utf16 *section, const utf16 *key, const utf16 *file,
                  char **text, struct spot *at)
{
    char *path = to_path(file), *sec = to_utf8(section), *name = to_utf8(key);
    size_t len = 0;
    int found = 0;
    *text = read_file(path, &len);
    if (*text)
        found = find_key(*text, *text + len, sec, name, at);
    free(path);
    free(sec);
    free(name);
    return found;
}

int GetPrivateProfileStringW(const utf16 *section, const utf16 *key, const utf16 *def,
                             utf16 *ret, int size, const utf16 *file)
{
    char *text;
    struct spot at;
    utf16 *units = NULL;
    const utf16 *src = def;
    size_t n = 0;
    if (lookup(section, key, file, &text, &at)) {
        units = malloc(((size_t)(at.value_end - at.value) + 1) * sizeof(utf16));
        n = from_utf8(at.value, (size_t)(at.value_end - at.value), units);
        src = units;
    } else if (def) {
        while (def[n]) n++;
    }
    if (size <= 0) {
        n = 0;
    } else {
        if (n > (size_t)size - 1) n = (size_t)size - 1;
        if (n) memcpy(ret, src, n * sizeof(utf16));
        ret[n] = 0;
    }
    free(units);
    free(text);
    return (int)n;
}

int GetPrivateProfileIntW(const utf16 *section, const utf16 *key, int def, const utf16 *file)
{
    char *text;
    struct spot at;
    int result = def;
    if (lookup(section, key, file, &text, &at)) {
        const char *p = at.value;
        int negative = p < at.value_end && *p == '-';
        if (negative) p++;
        result = 0;
        while (p < at.value_end && isdigit((unsigned char)*p))
            result = result * 10 + (*p++ - '0');
        if (negative) result = -result;
    }
    free(text);
    return result;
}

int WritePrivateProfileStringW(const utf16 *section, const utf16 *key, const utf16 *value,
                               const utf16 *file)
{
    char *text, *path = to_path(file), *sec = to_utf8(section), *name = to_utf8(key);
    char *val = to_utf8(value);
    struct spot at;
    size_t len = 0;
    const char *cut, *rest;
    FILE *f;
    int ok = 0;
    text = read_file(path, &len);
    if (!text) {
        text = malloc(1);
        text[0] = 0;
    }
    if (find_key(text, text + len, sec, name, &at)) {
        cut = at.line;
        rest = at.line_end;
    } else {
        cut = rest = at.section_end ? at.section_end : text + len;
    }
    f = fopen(path, "wb");
    if (f) {
        fwrite(text, 1, (size_t)(cut - text), f);
        if (cut > text && cut[-1] != '\n') fputc('\n', f);
        if (!at.section_end) fprintf(f, "[%s]\n", sec);
        fprintf(f, "%s=%s", name, val);
        if (rest == at.line_end) {
            fwrite(rest, 1, (size_t)(text + len - rest), f);
            if (rest == text + len) fputc('\n', f);
        } else {
            fputc('\n', f);
            fwrite(rest, 1, (size_t)(text + len - rest), f);
        }
        ok = fclose(f) == 0;
    }
    free(text);
    free(path);
    free(sec);
    free(name);
    free(val);
    return ok;
}
