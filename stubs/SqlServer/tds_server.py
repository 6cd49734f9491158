#!/usr/bin/python3
"""Stand-in for Microsoft SQL Server for this project's tests and example.

It is NOT SQL Server. It listens on 127.0.0.1 only, speaks the TDS protocol the way Mono 6.8's
System.Data.SqlClient speaks it (PRELOGIN without encryption, LOGIN7, SQL batches, RPC
sp_executesql with typed parameters, transaction manager requests), and hands every statement,
after a few T-SQL rewrites that the project's own SQL needs, to SQLite. Every result comes from
SQLite. Python 3 standard library only.

    /usr/bin/python3 tds_server.py --port 14330 --db /tmp/erp.db --schema schema.sql \
        --user sa --password secret

--schema creates the database file anew from that SQLite DDL; without it the file is used as is.
Only the login --user/--password is accepted (others get error 18456, "Login failed ...").
"""
import argparse
import datetime
import decimal
import itertools
import os
import re
import socket
import socketserver
import sqlite3
import struct
import threading
import uuid

SERVER_NAME = 'TDS-STUB'
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS (code page 1252)
DB_PATH = None
USER = PASSWORD = None
SPIDS = itertools.count(51)
TRAN_IDS = itertools.count(1)

# ---------------------------------------------------------------------------------------------
# Column name -> result kind, read from the database's declared column types (one type a name).
# ---------------------------------------------------------------------------------------------
DECL_KINDS = [('BIGINT', 'int8'), ('SMALLINT', 'int2'), ('TINYINT', 'int1'), ('INT', 'int4'),
              ('BIT', 'bit'), ('FLOAT', 'flt8'), ('DOUBLE', 'flt8'), ('REAL', 'flt8'),
              ('DECIMAL', 'flt8'), ('NUMERIC', 'flt8'), ('MONEY', 'flt8'), ('DATE', 'dt'),
              ('CHAR', 'str'), ('TEXT', 'str'), ('BINARY', 'bin'), ('IMAGE', 'bin'), ('BLOB', 'bin')]
NAMES = {}
NAMES_LOCK = threading.Lock()


def decl_kind(decl):
    decl = (decl or '').upper()
    return next((kind for key, kind in DECL_KINDS if key in decl), None)


def load_names(db):
    names = {}
    for (table,) in db.execute("SELECT name FROM sqlite_master WHERE type = 'table'").fetchall():
        for name, decl in db.execute('SELECT name, type FROM pragma_table_info(?)', (table,)):
            names.setdefault(name.upper(), decl_kind(decl))
    with NAMES_LOCK:
        NAMES.clear()
        NAMES.update(names)


# ---------------------------------------------------------------------------------------------
# T-SQL -> SQLite: a tokenizer that respects string literals, and a few rewrites on the tokens.
# ---------------------------------------------------------------------------------------------
TOKEN_RE = re.compile(r"""(\s+) | (--[^\n]*|/\*.*?\*/) | ([Nn]?'(?:[^']|'')*') | (\[[^\]]*\]|"[^"]*")
    | (\d+\.?\d*(?:[eE][-+]?\d+)?|\.\d+) | ([@\#]*[^\W\d]\w*|@@?\w+) | (<>|<=|>=|!=|\|\||.)""",
                      re.S | re.X)
STRING_FUNCS = {'REPLACE', 'STR', 'SPACE', 'DMY104', 'UPPER', 'LOWER', 'LTRIM', 'RTRIM'}
STRING_TYPES = ('NVARCHAR', 'VARCHAR', 'NCHAR', 'CHAR')


def tokenize(sql):
    out = []
    for m in TOKEN_RE.finditer(sql):
        tok = m.group()
        if m.group(2):
            tok = ' '                       # comment
        elif m.group(3) and tok[0] in 'Nn':
            tok = tok[1:]                   # N'...' -> '...'
        out.append(tok)
    return out


def nxt(t, i):
    i += 1
    while i < len(t) and t[i].isspace():
        i += 1
    return i


def prv(t, i):
    i -= 1
    while i >= 0 and t[i].isspace():
        i -= 1
    return i


def tok_at(t, i):
    return t[i].upper() if 0 <= i < len(t) else ''


def close_of(t, i):
    """Index of the ')' matching the '(' at i."""
    depth = 0
    for j in range(i, len(t)):
        depth += (t[j] == '(') - (t[j] == ')')
        if depth == 0:
            return j
    raise ValueError('unbalanced parentheses')


def open_of(t, j):
    depth = 0
    for i in range(j, -1, -1):
        depth += (t[i] == ')') - (t[i] == '(')
        if depth == 0:
            return i
    raise ValueError('unbalanced parentheses')


def split_args(t, sep=','):
    args, cur, depth = [], [], 0
    for tok in t:
        depth += (tok == '(') - (tok == ')')
        if tok == sep and depth == 0:
            args.append(cur)
            cur = []
        else:
            cur.append(tok)
    return args + [cur]


def split_statements(tokens):
    return [s for s in split_args(tokens, ';') if any(not x.isspace() for x in s)]


def rewrite(t):
    """The T-SQL constructs the project's SQL uses, rewritten in place for SQLite."""
    i = 0
    while i < len(t):
        u, j = t[i].upper(), nxt(t, i)
        if u == 'WITH' and tok_at(t, j) == '(' and tok_at(t, nxt(t, j)) == 'NOLOCK':
            del t[i:close_of(t, j) + 1]     # WITH(NOLOCK) -> nothing
            continue
        if u.endswith(('CHAR', 'BINARY')) and tok_at(t, j) == '(' and tok_at(t, nxt(t, j)) == 'MAX':
            del t[j:close_of(t, j) + 1]     # NVARCHAR(MAX), VARBINARY(MAX) -> NVARCHAR, VARBINARY
        elif u == 'ISNULL' and tok_at(t, j) == '(':
            t[i] = 'IFNULL'
        elif u == 'SCOPE_IDENTITY' and tok_at(t, j) == '(':
            t[i] = 'last_insert_rowid'
        elif u == '@@IDENTITY':
            t[i] = 'last_insert_rowid()'
        elif u == 'INFORMATION_SCHEMA' and tok_at(t, j) == '.' and tok_at(t, nxt(t, j)) == 'COLUMNS':
            t[i:nxt(t, j) + 1] = ['INFORMATION_SCHEMA_COLUMNS']
        elif u == 'CONVERT' and tok_at(t, j) == '(':
            c = close_of(t, j)
            args = split_args(t[j + 1:c])
            typ, expr = ''.join(args[0]).strip().upper(), args[1]
            style = ''.join(args[2]).strip() if len(args) > 2 else ''
            if typ.startswith(STRING_TYPES) and style == '104':
                t[i:c + 1] = ['DMY104', '('] + expr + [')']
            elif typ.startswith(STRING_TYPES):
                t[i:c + 1] = ['CAST', '('] + expr + [' ', 'AS', ' ', 'TEXT', ')']
            else:
                t[i:c + 1] = ['CAST', '('] + expr + [' ', 'AS', ' '] + args[0] + [')']
        elif u == 'SELECT':
            k = nxt(t, i)
            if tok_at(t, k) == 'DISTINCT':
                k = nxt(t, k)
            if tok_at(t, k) == 'TOP':
                n = nxt(t, k)
                end = close_of(t, n) if t[n] == '(' else n
                count = t[n:end + 1]
                del t[k:end + 1]
                e, depth = i, 0                 # end of this SELECT: the end, or the ')' closing it
                while e < len(t) and depth + (t[e] == '(') - (t[e] == ')') >= 0:
                    depth += (t[e] == '(') - (t[e] == ')')
                    e += 1
                t[e:e] = [' ', 'LIMIT', ' '] + count
        i += 1
    for i, tok in enumerate(t):             # '+' between strings -> '||'
        if tok == '+' and (texty(t, prv(t, i), True) or texty(t, nxt(t, i), False)):
            t[i] = '||'
    return ''.join(t)


def texty(t, i, left):
    """Is the operand at token i (left or right of a '+') a string?"""
    u = tok_at(t, i)
    if u.startswith("'"):
        return True
    if left and u == ')':
        o = open_of(t, i)
        f = tok_at(t, prv(t, o))
        return f in STRING_FUNCS or (f == 'CAST' and tok_at(t, prv(t, i)) == 'TEXT')
    if not left and tok_at(t, nxt(t, i)) == '(':
        return u in STRING_FUNCS or (u == 'CAST' and tok_at(t, prv(t, close_of(t, nxt(t, i)))) == 'TEXT')
    if not left:
        while tok_at(t, nxt(t, i)) == '.':  # A.B: the column is the last part
            i = nxt(t, nxt(t, i))
        u = tok_at(t, i)
    return NAMES.get(u.strip('[]"')) == 'str'


def translate(sql):
    """T-SQL text -> list of SQLite statements."""
    return [rewrite(s) for s in split_statements(tokenize(sql))]


# ---------------------------------------------------------------------------------------------
# SQL Server functions that SQLite lacks, as SQLite user functions; lenient date parsing.
# ---------------------------------------------------------------------------------------------
DT_RE = re.compile(r'(\d{4})-?(\d{1,2})-?(\d{1,2})(?:[ T]+(\d{1,2}):(\d{2})(?::(\d{2})(?:\.(\d+))?)?'
                   r'\s*([AaPp][Mm])?)?$')


def parse_dt(v):
    if isinstance(v, datetime.datetime):
        return v
    s = str(v).strip()
    if s == '':
        return datetime.datetime(1900, 1, 1)   # as SQL Server converts ''
    m = DT_RE.match(s)
    if not m:
        raise ValueError('Conversion failed when converting date and/or time from character string.')
    y, mo, d, h, mi, sec, frac, ampm = m.groups()
    h = int(h or 0)
    if ampm:
        h = h % 12 + (12 if ampm.upper() == 'PM' else 0)
    return datetime.datetime(int(y), int(mo), int(d), h, int(mi or 0), int(sec or 0),
                             int((frac or '0')[:6].ljust(6, '0')))


def fmt_dt(d):
    s = d.strftime('%Y-%m-%d %H:%M:%S')
    return s + '.%03d' % (d.microsecond // 1000) if d.microsecond >= 1000 else s


def f_year(v):
    return None if v is None else parse_dt(v).year


def f_dmy104(v):
    return None if v is None else parse_dt(v).strftime('%d.%m.%Y')


def f_str(x, length=10, decimals=0):
    if x is None:
        return None
    s = '%.*f' % (int(decimals), float(x))
    return s.rjust(int(length)) if len(s) <= int(length) else '*' * int(length)


def f_space(n):
    return None if n is None else ' ' * int(n)


def f_getdate():
    return fmt_dt(datetime.datetime.now())


INFO_VIEW = ("CREATE TEMP VIEW INFORMATION_SCHEMA_COLUMNS AS SELECT {} AS TABLE_CATALOG, "
             "m.name AS TABLE_NAME, p.name AS COLUMN_NAME FROM main.sqlite_master AS m "
             "JOIN pragma_table_info(m.name) AS p WHERE m.type = 'table'")


def open_sqlite(catalog):
    db = sqlite3.connect(DB_PATH, timeout=30, isolation_level=None)   # autocommit; BEGIN by hand
    db.create_function('YEAR', 1, f_year)
    db.create_function('DMY104', 1, f_dmy104)
    db.create_function('STR', -1, f_str)
    db.create_function('SPACE', 1, f_space)
    db.create_function('GETDATE', 0, f_getdate)
    db.execute(INFO_VIEW.format("'" + catalog.replace("'", "''") + "'"))
    return db


# ---------------------------------------------------------------------------------------------
# TDS tokens sent to the client.
# ---------------------------------------------------------------------------------------------
def b_varchar(s):
    b = s.encode('utf-16-le')
    return bytes([len(b) // 2]) + b


def us_varchar(s):
    b = s.encode('utf-16-le')
    return struct.pack('<H', len(b) // 2) + b


def token(tok_type, body):
    return bytes([tok_type]) + struct.pack('<H', len(body)) + body


def envchange(kind, new, old):
    return token(0xE3, bytes([kind]) + new + old)


def done(tok_type, status, curcmd=0, count=0):
    return struct.pack('<BHHQ', tok_type, status, curcmd, count)


def error_token(number, msg, cls=16, state=1):
    return token(0xAA, struct.pack('<iBB', number, state, cls) + us_varchar(msg) +
                 b_varchar(SERVER_NAME) + b_varchar('') + struct.pack('<i', 1))


def sql_error(e):
    """(number, message) the way SQL Server words the common ones."""
    m = str(e)
    r = re.match(r'no such table: (?:\w+\.)?(.+)', m)
    if r:
        return 208, "Invalid object name '%s'." % r.group(1)
    r = re.match(r'no such column: (.+)', m)
    if r:
        return 207, "Invalid column name '%s'." % r.group(1)
    if 'syntax error' in m or 'incomplete input' in m or 'unrecognized token' in m:
        r = re.search(r'near "(.*?)"', m)
        return 102, "Incorrect syntax near '%s'. (%s)" % (r.group(1) if r else '', m)
    return 50000, m


TYPE_INFO = {'int1': b'\x26\x01', 'int2': b'\x26\x02', 'int4': b'\x26\x04', 'int8': b'\x26\x08',
             'flt8': b'\x6D\x08', 'bit': b'\x68\x01', 'dt': b'\x6F\x08',
             'str': b'\xE7\x40\x1F' + COLLATION, 'strmax': b'\xE7\xFF\xFF' + COLLATION,
             'bin': b'\xA5\x40\x1F', 'binmax': b'\xA5\xFF\xFF'}
INT_RANGES = [('int1', 0, 255), ('int2', -2 ** 15, 2 ** 15 - 1), ('int4', -2 ** 31, 2 ** 31 - 1),
              ('int8', -2 ** 63, 2 ** 63 - 1)]
DT_BASE = datetime.datetime(1900, 1, 1)


def convert(kind, v):
    """A stored value as the declared kind; ValueError/TypeError when it is not one."""
    if kind.startswith('int') or kind == 'bit':
        if isinstance(v, str):
            v = int(v.strip() or 0)
        elif isinstance(v, float):
            if not v.is_integer():
                raise ValueError(v)
            v = int(v)
        elif not isinstance(v, int):
            raise TypeError(v)
        return bool(v) if kind == 'bit' else v
    if kind == 'flt8':
        if isinstance(v, bytes):
            raise TypeError(v)
        return float(v.strip() or 0) if isinstance(v, str) else float(v)
    if kind == 'dt':
        return parse_dt(v)
    if kind == 'str':
        if isinstance(v, bytes):
            raise TypeError(v)
        return str(v)
    if not isinstance(v, bytes):
        raise TypeError(v)
    return v


def int_kind(kind, vals):
    lo, hi = min(vals, default=0), max(vals, default=0)
    names = [r[0] for r in INT_RANGES]
    for name, a, b in INT_RANGES[names.index(kind):]:
        if a <= lo and hi <= b:
            return name
    raise OverflowError('integer out of range')


def type_column(declared, values):
    """(kind, converted values): the declared type if every value fits it, else inferred."""
    kind, vals = None, None
    if declared:
        try:
            vals = [None if v is None else convert(declared, v) for v in values]
            kind = int_kind(declared, [v for v in vals if v is not None]) \
                if declared.startswith('int') else declared
        except (ValueError, TypeError, OverflowError):
            kind = None
    if kind is None:
        nn = [v for v in values if v is not None]
        if nn and all(isinstance(v, int) for v in nn):
            kind = int_kind('int4', nn)
        elif nn and all(isinstance(v, (int, float)) for v in nn):
            kind = 'flt8'
        elif nn and all(isinstance(v, bytes) for v in nn):
            kind = 'bin'
        else:
            kind = 'str'
        vals = [None if v is None else convert(kind, v) if kind != 'str' else
                (v.decode('utf-8', 'replace') if isinstance(v, bytes) else str(v)) for v in values]
    if kind == 'str' and any(v is not None and len(v.encode('utf-16-le')) > 8000 for v in vals):
        kind = 'strmax'
    if kind == 'bin' and any(v is not None and len(v) > 8000 for v in vals):
        kind = 'binmax'
    return kind, vals


def encode_value(kind, v):
    if kind in ('str', 'bin', 'strmax', 'binmax'):
        if v is None:
            return b'\xFF' * (2 if kind in ('str', 'bin') else 8)
        b = v.encode('utf-16-le') if kind.startswith('str') else bytes(v)
        if kind in ('str', 'bin'):
            return struct.pack('<H', len(b)) + b
        return struct.pack('<Q', len(b)) + (struct.pack('<I', len(b)) + b if b else b'') + b'\0\0\0\0'
    if v is None:
        return b'\x00'
    if kind.startswith('int'):
        n = int(kind[3])
        return bytes([n]) + v.to_bytes(n, 'little', signed=kind != 'int1')
    if kind == 'flt8':
        return b'\x08' + struct.pack('<d', v)
    if kind == 'bit':
        return b'\x01' + (b'\x01' if v else b'\x00')
    delta = v - DT_BASE                                     # datetime: days + 1/300 s ticks
    days, ticks = delta.days, round((delta.seconds + delta.microseconds / 1e6) * 300)
    if ticks >= 25920000:
        days, ticks = days + 1, ticks - 25920000
    return b'\x08' + struct.pack('<iI', days, ticks)


def column_name(name):
    """SQLite names an unaliased expression by its text; SQL Server leaves it unnamed."""
    return '' if '(' in name or "'" in name or re.fullmatch(r'[\d.]+', name) else name[:128]


def result_set(description, rows):
    columns = list(zip(*rows)) if rows else [() for _ in description]
    kinds, cols = [], []
    meta = b'\x81' + struct.pack('<H', len(description))
    for d, values in zip(description, columns):
        kind, vals = type_column(NAMES.get(d[0].upper()), list(values))
        kinds.append(kind)
        cols.append(vals)
        meta += struct.pack('<IH', 0, 0x0001) + TYPE_INFO[kind] + b_varchar(column_name(d[0]))
    body = [meta]
    for row in zip(*cols):
        body.append(b'\xD1' + b''.join(encode_value(k, v) for k, v in zip(kinds, row)))
    return b''.join(body)


# ---------------------------------------------------------------------------------------------
# RPC parameter values sent by the client -> Python values for SQLite.
# ---------------------------------------------------------------------------------------------
FIXED_TYPES = {0x30: '<B', 0x34: '<h', 0x38: '<i', 0x7F: '<q', 0x32: '<B', 0x3E: '<d', 0x3B: '<f'}


def read_plp(d, pos):
    total = struct.unpack_from('<Q', d, pos)[0]
    pos += 8
    if total == 0xFFFFFFFFFFFFFFFF:
        return None, pos
    out = b''
    while True:
        n = struct.unpack_from('<I', d, pos)[0]
        pos += 4
        if n == 0:
            return out, pos
        out += d[pos:pos + n]
        pos += n


def read_value(d, pos):
    """TYPE_INFO + value of one RPC parameter at pos -> (value, new pos)."""
    t = d[pos]
    pos += 1
    if t in FIXED_TYPES:
        fmt = FIXED_TYPES[t]
        return struct.unpack_from(fmt, d, pos)[0], pos + struct.calcsize(fmt)
    if t == 0x1F:                                           # NULLTYPE
        return None, pos
    if t in (0xE7, 0xEF, 0xA7, 0xAF, 0xA5, 0xAD):            # n/var/char, var/binary
        maxlen = struct.unpack_from('<H', d, pos)[0]
        pos += 2 + (5 if t in (0xE7, 0xEF, 0xA7, 0xAF) else 0)
        if maxlen == 0xFFFF:
            raw, pos = read_plp(d, pos)
        else:
            n = struct.unpack_from('<H', d, pos)[0]
            raw = None if n == 0xFFFF else d[pos + 2:pos + 2 + n]
            pos += 2 + (0 if raw is None else n)
        if raw is None or t in (0xA5, 0xAD):
            return raw, pos
        return raw.decode('utf-16-le' if t in (0xE7, 0xEF) else 'cp1252', 'replace'), pos
    if t in (0x63, 0x23, 0x22):                             # ntext, text, image (long @stmt)
        pos += 4 + (5 if t != 0x22 else 0)
        n = struct.unpack_from('<i', d, pos)[0]
        raw, pos = (None, pos + 4) if n < 0 else (d[pos + 4:pos + 4 + n], pos + 4 + n)
        if raw is None or t == 0x22:
            return raw, pos
        return raw.decode('utf-16-le' if t == 0x63 else 'cp1252', 'replace'), pos
    if t in (0x6A, 0x6C):                                   # decimal/numeric
        scale = d[pos + 2]
        pos += 3
    elif t in (0x29, 0x2A, 0x2B):                           # time, datetime2, datetimeoffset
        scale = d[pos]
        pos += 1
    elif t in (0x26, 0x68, 0x6D, 0x6E, 0x6F, 0x24):         # intn bitn fltn moneyn datetimn guid
        pos += 1
    elif t != 0x28:                                         # date has no type info
        raise ValueError('unsupported parameter type 0x%02X' % t)
    n = d[pos]
    raw = d[pos + 1:pos + 1 + n]
    pos += 1 + n
    if n == 0:
        return None, pos
    if t == 0x26:
        return int.from_bytes(raw, 'little', signed=n != 1), pos   # tinyint is unsigned
    if t == 0x68:
        return int(raw[0] != 0), pos
    if t == 0x6D:
        return struct.unpack('<d' if n == 8 else '<f', raw)[0], pos
    if t == 0x6E:
        hi, lo = struct.unpack('<iI', raw) if n == 8 else (0, None)
        return ((hi << 32 | lo) if n == 8 else struct.unpack('<i', raw)[0]) / 10000, pos
    if t == 0x6F:
        days, part = struct.unpack('<iI', raw) if n == 8 else struct.unpack('<HH', raw)
        ms = round(part * 10 / 3) if n == 8 else part * 60000
        return fmt_dt(DT_BASE + datetime.timedelta(days=days, milliseconds=ms)), pos
    if t == 0x24:
        return str(uuid.UUID(bytes_le=bytes(raw))).upper(), pos
    if t in (0x6A, 0x6C):
        v = decimal.Decimal(int.from_bytes(raw[1:], 'little') * (1 if raw[0] else -1)).scaleb(-scale)
        return float(v), pos
    if t == 0x28:
        return (datetime.date(1, 1, 1) + datetime.timedelta(days=int.from_bytes(raw, 'little'))).isoformat(), pos
    tlen = n if t == 0x29 else n - 3 - (2 if t == 0x2B else 0)
    us = datetime.timedelta(microseconds=int.from_bytes(raw[:tlen], 'little') * 10 ** 6 // 10 ** scale)
    if t == 0x29:
        return fmt_dt(datetime.datetime(1900, 1, 1) + us)[11:], pos
    v = datetime.datetime(1, 1, 1) + datetime.timedelta(days=int.from_bytes(raw[tlen:tlen + 3], 'little')) + us
    if t == 0x2B:                                           # stored as UTC: back to local time
        v += datetime.timedelta(minutes=int.from_bytes(raw[tlen + 3:], 'little', signed=True))
    return fmt_dt(v), pos


def parse_rpc(d):
    """RPC request (after ALL_HEADERS) -> (proc name or id, [(param name, value)])."""
    pos = struct.unpack_from('<I', d, 0)[0]
    n = struct.unpack_from('<H', d, pos)[0]
    if n == 0xFFFF:
        proc, pos = struct.unpack_from('<H', d, pos + 2)[0], pos + 4
    else:
        proc, pos = d[pos + 2:pos + 2 + 2 * n].decode('utf-16-le'), pos + 2 + 2 * n
    pos += 2                                                # option flags
    params = []
    while pos < len(d) and d[pos] not in (0x80, 0xFE, 0xFF):   # stop at a batch separator
        n = d[pos]
        name = d[pos + 1:pos + 1 + 2 * n].decode('utf-16-le')
        value, pos = read_value(d, pos + 2 + 2 * n)        # skip status flags
        params.append((name, value))
    return proc, params


# ---------------------------------------------------------------------------------------------
# One client connection: one thread, one sqlite3 connection.
# ---------------------------------------------------------------------------------------------
class Connection(socketserver.BaseRequestHandler):
    def setup(self):
        self.packet_size, self.spid, self.db, self.closing = 4096, next(SPIDS), None, False
        self.tran = b'\0' * 8
        self.request.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)

    def recv_exact(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                return None
            buf += chunk
        return buf

    def read_message(self):
        data, first_status = b'', None
        while True:
            hdr = self.recv_exact(8)
            if hdr is None:
                return None
            ptype, status, length = struct.unpack('>BBH', hdr[:4])
            body = self.recv_exact(length - 8) if length > 8 else b''
            if body is None:
                return None
            data += body
            first_status = status if first_status is None else first_status
            if status & 0x01:
                return ptype, first_status, data

    def send(self, payload):
        size, out = self.packet_size - 8, []
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        for n, c in enumerate(chunks):
            last = n == len(chunks) - 1
            out.append(struct.pack('>BBHHBB', 4, 1 if last else 0, len(c) + 8, self.spid, (n + 1) % 256, 0) + c)
        self.request.sendall(b''.join(out))

    def handle(self):
        handlers = {18: self.prelogin, 16: self.login, 1: self.batch, 3: self.rpc, 14: self.transaction,
                    6: lambda d: done(0xFD, 0x20)}
        try:
            while not self.closing:
                msg = self.read_message()
                if msg is None or msg[0] not in handlers:
                    break
                ptype, status, data = msg
                if status & 0x08 and self.db is not None and self.db.in_transaction:
                    self.db.execute('ROLLBACK')            # reset connection (pool reuse)
                try:
                    reply = handlers[ptype](data)
                except Exception as e:                     # anything unforeseen: an error, not a hang
                    reply = error_token(50000, '%s: %s' % (type(e).__name__, e)) + done(0xFD, 0x02)
                self.send(reply)
        except OSError:
            pass
        finally:
            if self.db is not None:
                self.db.close()

    def prelogin(self, d):
        opts = [(0, bytes([12, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (4, b'\x00')]
        head, body, off = b'', b'', 5 * len(opts) + 1    # encryption 2 = ENCRYPT_NOT_SUP
        for tok, val in opts:
            head += struct.pack('>BHH', tok, off + len(body), len(val))
            body += val
        return head + b'\xFF' + body

    def login(self, d):
        tds_version, packet_size = struct.unpack_from('<II', d, 4)

        def field(off):
            ib, cch = struct.unpack_from('<HH', d, off)
            return d[ib:ib + 2 * cch]
        user = field(40).decode('utf-16-le')
        pw = bytes((((b ^ 0xA5) << 4) & 0xF0) | ((b ^ 0xA5) >> 4) for b in field(44)).decode('utf-16-le')
        catalog = field(68).decode('utf-16-le') or 'master'
        if user != USER or pw != PASSWORD:
            self.closing = True
            return error_token(18456, "Login failed for user '%s'." % user, cls=14) + done(0xFD, 0x02)
        self.db = open_sqlite(catalog)
        new_size = min(max(packet_size or 4096, 512), 32767)
        reply = (envchange(1, b_varchar(catalog), b_varchar('master')) +
                 envchange(7, b'\x05' + COLLATION, b'\x00') +
                 envchange(2, b_varchar('us_english'), b_varchar('')) +
                 token(0xAD, b'\x01' + struct.pack('>I', tds_version) + b_varchar('Microsoft SQL Server') +
                       bytes([12, 0, 0x07, 0xD0])) +
                 envchange(4, b_varchar(str(new_size)), b_varchar(str(self.packet_size))) +
                 done(0xFD, 0))
        self.packet_size = new_size                         # the reply fits in one packet anyway
        return reply

    def batch(self, d):
        sql = d[struct.unpack_from('<I', d, 0)[0]:].decode('utf-16-le')
        return self.execute(sql, {}, False)

    def rpc(self, d):
        proc, params = parse_rpc(d)
        if proc != 10 and str(proc).lower().split('.')[-1] != 'sp_executesql':
            return error_token(2812, "Could not find stored procedure '%s'." % proc) + done(0xFE, 0x02)
        binds = {name.lstrip('@'): v for name, v in params[2:]}
        return self.execute(params[0][1], binds, True)

    def execute(self, sql, binds, in_proc):
        """Run each statement; tokens for result sets, row counts and errors."""
        out, final = [], (0xFE if in_proc else 0xFD)
        try:
            stmts = translate(sql)
        except ValueError as e:
            return error_token(102, 'Incorrect syntax: %s' % e) + done(final, 0x02)
        for k, stmt in enumerate(stmts):
            more = 0x01 if in_proc or k < len(stmts) - 1 else 0
            verb = stmt.lstrip().split(None, 1)[0].upper() if stmt.strip() else ''
            try:
                cur = self.db.execute(stmt, binds)
                if cur.description:
                    rows = cur.fetchall()
                    out.append(result_set(cur.description, rows))
                    count, curcmd = len(rows), 0xC1
                else:
                    count, curcmd = cur.rowcount, {'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5}.get(verb, 0)
                if verb in ('CREATE', 'ALTER', 'DROP'):
                    load_names(self.db)
            except (sqlite3.Error, ValueError, TypeError, OverflowError) as e:
                out.append(error_token(*sql_error(e)) + done(final, 0x02))
                return b''.join(out)
            status = more | (0x10 if count >= 0 else 0)
            out.append(done(0xFF if in_proc else 0xFD, status, curcmd, max(count, 0)))
        if in_proc:
            out.append(b'\x79' + struct.pack('<i', 0) + done(0xFE, 0))
        elif not stmts:
            out.append(done(0xFD, 0))
        return b''.join(out)

    def transaction(self, d):
        pos = struct.unpack_from('<I', d, 0)[0]
        request = struct.unpack_from('<H', d, pos)[0]
        try:
            if request == 5:                                # TM_BEGIN_XACT
                if not self.db.in_transaction:
                    self.db.execute('BEGIN IMMEDIATE')
                self.tran = struct.pack('<Q', next(TRAN_IDS))
                return envchange(8, b'\x08' + self.tran, b'\x00') + done(0xFD, 0)
            if request in (7, 8):                           # TM_COMMIT_XACT, TM_ROLLBACK_XACT
                if self.db.in_transaction:
                    self.db.execute('COMMIT' if request == 7 else 'ROLLBACK')
                return envchange(9 if request == 7 else 10, b'\x00', b'\x08' + self.tran) + done(0xFD, 0)
        except sqlite3.Error as e:
            return error_token(*sql_error(e)) + done(0xFD, 0x02)
        return error_token(50000, 'Unsupported transaction request %d.' % request) + done(0xFD, 0x02)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    global DB_PATH, USER, PASSWORD
    ap = argparse.ArgumentParser(description='SQL Server stand-in: TDS on 127.0.0.1, work done by SQLite.')
    ap.add_argument('--port', type=int, required=True)
    ap.add_argument('--db', required=True, help='the SQLite database file')
    ap.add_argument('--schema', help='create the database file anew from this SQLite DDL')
    ap.add_argument('--user', required=True)
    ap.add_argument('--password', required=True)
    args = ap.parse_args()
    DB_PATH, USER, PASSWORD = args.db, args.user, args.password
    if args.schema:
        for suffix in ('', '-wal', '-shm', '-journal'):
            if os.path.exists(args.db + suffix):
                os.remove(args.db + suffix)
    db = sqlite3.connect(args.db)
    db.execute('PRAGMA journal_mode=WAL')                   # readers do not wait for a writer
    if args.schema:
        with open(args.schema, encoding='utf-8') as f:
            db.executescript(';\n'.join(translate(f.read())) + ';')
    load_names(db)
    db.close()
    server = Server(('127.0.0.1', args.port), Connection)
    print('tds_server: listening on 127.0.0.1:%d, database %s' % (args.port, args.db), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == '__main__':
    main()
