#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server (SQL Server can't run here).

Speaks TDS 7.4 on 127.0.0.1 (port 1433 unless --port) and reports itself as SQL Server 2008 R2
(10.50.1600), so System.Data.SqlClient, LINQ to SQL and the SMO stand-in talk to it unchanged.
The T-SQL it receives is translated to SQLite and run there, one SQLite file per database in the
data folder (--data, else $SQLSERVER_DATA, else .sqlserver-data beside the project); master is
the file master.db. Only the T-SQL this project sends is translated: LINQ to SQL's statements,
the schema scripts, database statements (CREATE/DROP DATABASE, USE, DB_ID, OBJECT_ID), and
CREATE PROCEDURE / EXEC, whose body is kept in the database and run with its parameters bound.

Usage: python3 stubs/sqlserver/sqlserver.py [--port N] [--data DIR] [--log FILE]
       python3 stubs/sqlserver/sqlserver.py [--data DIR] --run SCRIPT... (as sqlcmd -i would)
"""
import argparse, datetime, json, os, re, socketserver, sqlite3, struct, sys, threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
DATA = None
LOG = None
_log_lock = threading.Lock()


def log(text):
    if LOG:
        with _log_lock:
            LOG.write(text + '\n')
            LOG.flush()


class SqlError(Exception):
    def __init__(self, message, number=50000):
        Exception.__init__(self, message)
        self.number = number


# ------------------------------------------------------------------------------------------------
# Values: SQLite hands back what it stores; a converter per declared column type tags each value
# with the SQL Server type it has, so each result column goes out with the type the client reads.

class Typed(object):
    __slots__ = ('type', 'value')

    def __init__(self, sqltype, value):
        self.type, self.value = sqltype, value


DECLARED = {'INT': 'int', 'BIGINT': 'bigint', 'SMALLINT': 'smallint', 'TINYINT': 'tinyint',
            'BIT': 'bit', 'FLOAT': 'float', 'REAL': 'float', 'MONEY': 'float', 'DECIMAL': 'float',
            'DATETIME': 'datetime', 'DATE': 'datetime', 'SMALLDATETIME': 'datetime',
            'NVARCHAR': 'nvarchar', 'VARCHAR': 'nvarchar', 'NCHAR': 'nvarchar', 'CHAR': 'nvarchar',
            'NTEXT': 'nvarchar', 'TEXT': 'nvarchar', 'INTEGER': 'identity'}


def _converter(sqltype):
    def convert(raw):
        text = raw.decode('utf-8')
        if sqltype in ('int', 'bigint', 'smallint', 'tinyint', 'bit', 'identity'):
            return Typed(sqltype, int(float(text)))
        if sqltype == 'float':
            return Typed(sqltype, float(text))
        return Typed(sqltype, text)
    return convert


for _name, _type in DECLARED.items():
    sqlite3.register_converter(_name, _converter(_type))

INT_SIZES = {'tinyint': 1, 'smallint': 2, 'int': 4, 'bigint': 8}
EPOCH = datetime.datetime(1900, 1, 1)


def to_datetime(text):
    text = str(text).strip().replace('T', ' ')
    if len(text) == 10:
        text += ' 00:00:00'
    return datetime.datetime.fromisoformat(text[:26])


def datetime_text(value):
    return value.strftime('%Y-%m-%d %H:%M:%S.%f')[:23]


def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def typeinfo(sqltype):
    if sqltype in INT_SIZES:
        return bytes([0x26, INT_SIZES[sqltype]])
    return {'bit': b'\x68\x01', 'float': b'\x6D\x08', 'datetime': b'\x6F\x08',
            'nvarchar': b'\xE7' + struct.pack('<H', 8000) + COLLATION}[sqltype]


def value_bytes(sqltype, v):
    if v is None:
        return b'\xff\xff' if sqltype == 'nvarchar' else b'\x00'
    if sqltype in INT_SIZES:
        n = INT_SIZES[sqltype]
        return bytes([n]) + int(v).to_bytes(n, 'little', signed=True)
    if sqltype == 'bit':
        return b'\x01' + bytes([1 if v else 0])
    if sqltype == 'float':
        return b'\x08' + struct.pack('<d', float(v))
    if sqltype == 'datetime':
        d = to_datetime(v)
        midnight = d.replace(hour=0, minute=0, second=0, microsecond=0)
        ticks = round((d - midnight).total_seconds() * 300)
        return b'\x08' + struct.pack('<iI', (midnight - EPOCH).days, ticks)
    e = str(v).encode('utf-16-le')[:8000]
    return struct.pack('<H', len(e)) + e


def tok_len(tok, body):
    return bytes([tok]) + struct.pack('<H', len(body)) + body


def envchange(kind, new, old):
    return tok_len(0xE3, bytes([kind]) + new + old)


def done(status=0, curcmd=0, rowcount=0, tok=0xFD):
    return struct.pack('<BHHQ', tok, status, curcmd, rowcount)


def error_token(message, number=50000):
    return tok_len(0xAA, struct.pack('<iBB', number, 1, 16) + us_varchar(message[:2000])
                   + b_varchar('SQLSTANDIN') + b_varchar('') + struct.pack('<i', 1))


def result_tokens(names, types, rows):
    out = b'\x81' + struct.pack('<H', len(names))
    for name, t in zip(names, types):
        out += struct.pack('<IH', 0, 0x0001) + typeinfo(t) + b_varchar(name)
    for r in rows:
        out += b'\xD1' + b''.join(value_bytes(t, v) for t, v in zip(types, r))
    return out


# ------------------------------------------------------------------------------------------------
# Parameters of an RPC request

class Reader(object):
    def __init__(self, b, i=0):
        self.b, self.i = b, i

    def u8(self):
        self.i += 1
        return self.b[self.i - 1]

    def u16(self):
        self.i += 2
        return struct.unpack_from('<H', self.b, self.i - 2)[0]

    def u32(self):
        self.i += 4
        return struct.unpack_from('<I', self.b, self.i - 4)[0]

    def u64(self):
        self.i += 8
        return struct.unpack_from('<Q', self.b, self.i - 8)[0]

    def take(self, n):
        self.i += n
        return self.b[self.i - n:self.i]

    def eof(self):
        return self.i >= len(self.b)


def read_plp(r):
    if r.u64() == 0xFFFFFFFFFFFFFFFF:
        return None
    out = b''
    while True:
        n = r.u32()
        if n == 0:
            return out
        out += r.take(n)


def date_from_days(days):
    return datetime.datetime(1, 1, 1) + datetime.timedelta(days=days)


def read_param(r):
    name = r.take(r.u8() * 2).decode('utf-16-le')
    status, t, val = r.u8(), r.u8(), None
    if t in (0x26, 0x68, 0x6D, 0x6E, 0x6F, 0x24):
        r.u8()
        n = r.u8()
        raw = r.take(n) if n else None
        if raw is not None:
            if t == 0x26:
                val = int.from_bytes(raw, 'little', signed=True)
            elif t == 0x68:
                val = raw[0]
            elif t == 0x6D:
                val = struct.unpack('<d' if n == 8 else '<f', raw)[0]
            elif t == 0x6E:
                val = (int.from_bytes(raw[:4], 'little', signed=True) << 32 | int.from_bytes(raw[4:], 'little')) / 10000.0 \
                    if n == 8 else int.from_bytes(raw, 'little', signed=True) / 10000.0
            elif t == 0x6F:
                if n == 8:
                    days, ticks = struct.unpack('<iI', raw)
                    val = datetime_text(EPOCH + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3)))
                else:
                    days, minutes = struct.unpack('<HH', raw)
                    val = datetime_text(EPOCH + datetime.timedelta(days=days, minutes=minutes))
            else:
                val = raw.hex()
    elif t in (0xE7, 0xA7, 0xEF, 0xAF, 0xA5, 0xAD):
        maxlen = r.u16()
        if t not in (0xA5, 0xAD):
            r.take(5)
        if maxlen == 0xFFFF:
            raw = read_plp(r)
        else:
            n = r.u16()
            raw = None if n == 0xFFFF else r.take(n)
        if raw is not None:
            val = raw.decode('utf-16-le') if t in (0xE7, 0xEF) else raw.decode('cp1252') if t in (0xA7, 0xAF) else bytes(raw)
    elif t in (0x63, 0x23, 0x22):
        r.u32()
        if t != 0x22:
            r.take(5)
        n = r.u32()
        raw = None if n == 0xFFFFFFFF else r.take(n)
        if raw is not None:
            val = raw.decode('utf-16-le') if t == 0x63 else raw.decode('cp1252') if t == 0x23 else bytes(raw)
    elif t in (0x6A, 0x6C):
        r.u8()
        r.u8()
        scale = r.u8()
        n = r.u8()
        if n:
            sign = r.u8()
            val = int.from_bytes(r.take(n - 1), 'little') / (10 ** scale) * (1 if sign else -1)
    elif t == 0x28:
        n = r.u8()
        if n:
            val = datetime_text(date_from_days(int.from_bytes(r.take(3), 'little')))
    elif t in (0x29, 0x2A, 0x2B):
        scale = r.u8()
        n = r.u8()
        if n:
            raw = r.take(n)
            tlen = n - (3 if t == 0x2A else 5 if t == 0x2B else 0)
            ticks = int.from_bytes(raw[:tlen], 'little')
            seconds = ticks / (10 ** scale)
            base = date_from_days(int.from_bytes(raw[tlen:tlen + 3], 'little')) if t != 0x29 else datetime.datetime(1900, 1, 1)
            val = datetime_text(base + datetime.timedelta(seconds=seconds))
    else:
        raise SqlError('Unsupported parameter type 0x%02x' % t)
    return name, status, val


# ------------------------------------------------------------------------------------------------
# T-SQL text

def strip_comments(sql):
    out, i, quote = [], 0, None
    while i < len(sql):
        c = sql[i]
        if quote:
            out.append(c)
            if c == quote:
                quote = None
        elif c in "'[":
            quote = ']' if c == '[' else c
            out.append(c)
        elif sql.startswith('--', i):
            while i < len(sql) and sql[i] != '\n':
                i += 1
            continue
        elif sql.startswith('/*', i):
            end = sql.find('*/', i + 2)
            i = len(sql) if end < 0 else end + 2
            continue
        else:
            out.append(c)
        i += 1
    return ''.join(out)


def scan(s, start=0):
    """Yields (index, character, parenthesis depth before it) for each character of s from start
    that stands outside a string or a [name]."""
    depth, quote = 0, None
    for i in range(start, len(s)):
        c = s[i]
        if quote:
            if c == quote:
                quote = None
            continue
        if c in "'[":
            quote = ']' if c == '[' else c
            continue
        yield i, c, depth
        if c == '(':
            depth += 1
        elif c == ')':
            depth -= 1


def split_statements(sql):
    """Splits on semicolons outside quotes and on blank lines; a batch that creates a procedure
    is one statement, as in SQL Server."""
    sql = strip_comments(sql).strip()
    if re.match(r'(?is)^(CREATE|ALTER)\s+PROC(EDURE)?\b', sql):
        return [sql]
    parts, begin = [], 0
    for i, c, _ in scan(sql):
        if c == ';':
            parts.append(sql[begin:i])
            begin = i + 1
    parts.append(sql[begin:])
    out = []
    for p in parts:
        out += [x.strip() for x in re.split(r'\r?\n[ \t]*\r?\n', p) if x.strip()]
    return out


def unquote(name):
    return name.split('.')[-1].strip().strip('[]"').strip()


DATEPARTS = {'year': '%Y', 'yy': '%Y', 'yyyy': '%Y', 'month': '%m', 'mm': '%m', 'm': '%m',
             'day': '%d', 'dd': '%d', 'd': '%d', 'hour': '%H', 'hh': '%H', 'minute': '%M', 'mi': '%M',
             'second': '%S', 'ss': '%S', 'dayofyear': '%j', 'dy': '%j'}
SQLITE_TYPES = {'int': 'INTEGER', 'bigint': 'INTEGER', 'smallint': 'INTEGER', 'tinyint': 'INTEGER', 'bit': 'INTEGER',
                'float': 'REAL', 'real': 'REAL', 'decimal': 'REAL', 'money': 'REAL'}


def find_close(s, start):
    """Index of the parenthesis closing the one at start."""
    for i, c, depth in scan(s, start):
        if c == ')' and depth == 1:
            return i
    raise SqlError('Incorrect syntax: unbalanced parentheses')


def split_args(s):
    args, begin = [], 0
    for i, c, depth in scan(s):
        if c == ',' and depth == 0:
            args.append(s[begin:i].strip())
            begin = i + 1
    args.append(s[begin:].strip())
    return args


def rewrite_calls(s, name, fn):
    """Replaces every call name(...) by fn(list of argument texts), innermost arguments first."""
    pattern = re.compile(r'(?i)\b' + name + r'\s*\(')
    pos = 0
    while True:
        m = pattern.search(s, pos)
        if not m:
            return s
        close = find_close(s, m.end() - 1)
        args = [rewrite(a) for a in split_args(s[m.end():close])]
        replacement = fn(args)
        s = s[:m.start()] + replacement + s[close + 1:]
        pos = m.start() + 1


def convert_call(args):
    target, value = args[0].strip('[] ').lower(), args[1]
    base = re.sub(r'\(.*', '', target)
    if base == 'date':
        return "(date(%s) || ' 00:00:00.000')" % value
    if base in ('datetime', 'smalldatetime', 'datetime2'):
        return value
    if base in ('nvarchar', 'varchar', 'nchar', 'char', 'ntext', 'text'):
        return 'CAST(%s AS TEXT)' % value
    if base in SQLITE_TYPES:
        return 'CAST(%s AS %s)' % (value, SQLITE_TYPES[base])
    raise SqlError('CONVERT to %s is not supported here' % target)


def datepart_sql(part, value):
    part = part.strip('[] ').lower()
    if part in ('weekday', 'dw'):
        return "(CAST(strftime('%%w', %s) AS INTEGER) + 1)" % value
    return "CAST(strftime('%s', %s) AS INTEGER)" % (DATEPARTS[part], value)


def dateadd_sql(args):
    part, n, value = args[0].strip('[] ').lower(), args[1], args[2]
    unit = {'year': 'years', 'yy': 'years', 'month': 'months', 'mm': 'months', 'day': 'days', 'dd': 'days',
            'd': 'days', 'hour': 'hours', 'minute': 'minutes', 'second': 'seconds', 'ms': 'seconds',
            'millisecond': 'seconds'}[part]
    if part in ('ms', 'millisecond'):
        n = '(%s) / 1000.0' % n
    return "strftime('%%Y-%%m-%%d %%H:%%M:%%f', %s, (%s) || ' %s')" % (value, n, unit)


def rewrite(s):
    """T-SQL expression and statement text to SQLite."""
    s = re.sub(r'(?i)\[dbo\]\.|\bdbo\.', '', s)
    s = re.sub(r"(?<![\w'])N'", "'", s)
    s = re.sub(r'(?i)SCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY',
               'last_insert_rowid()', s)
    s = re.sub(r'(?i)\bGETDATE\s*\(\s*\)', "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')", s)
    s = re.sub(r'(?i)\bCOUNT_BIG\s*\(', 'COUNT(', s)
    s = re.sub(r'(?i)\bISNULL\s*\(', 'ifnull(', s)
    s = re.sub(r'(?i)\bLEN\s*\(', 'length(', s)
    s = re.sub(r'(?i)\bSUBSTRING\s*\(', 'substr(', s)
    s = re.sub(r'(?i)\b(YEAR|MONTH|DAY)\s*\(', lambda m: 'DATEPART(%s, ' % m.group(1), s)
    if re.search(r'(?i)\bCONVERT\s*\(', s):
        s = rewrite_calls(s, 'CONVERT', convert_call)
    if re.search(r'(?i)\bDATEPART\s*\(', s):
        s = rewrite_calls(s, 'DATEPART', lambda a: datepart_sql(a[0], a[1]))
    if re.search(r'(?i)\bDATEADD\s*\(', s):
        s = rewrite_calls(s, 'DATEADD', dateadd_sql)
    s = rewrite_top(s)
    return s


def rewrite_top(s):
    """SELECT TOP (n) ... becomes SELECT ... LIMIT n, at any depth of the statement."""
    while True:
        m = re.search(r'(?i)\bSELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+|@\w+)\s*\)?\s+', s)
        if not m:
            return s
        # the statement or subquery ends at the parenthesis that closes around it
        end = next((i for i, c, depth in scan(s, m.end()) if c == ')' and depth == 0), len(s))
        s = s[:m.start()] + 'SELECT ' + (m.group(1) or '') + s[m.end():end].rstrip() + ' LIMIT ' + m.group(2) + s[end:]


def type_hints(st):
    """Result columns whose type the statement states: CONVERT(type, ...) AS [name]."""
    hints = {}
    for m in re.finditer(r'(?is)\bCONVERT\s*\(\s*(\w+)\b[^;]*?\)\s+AS\s+\[(\w+)\]', st):
        sqltype = DECLARED.get(m.group(1).upper())
        if sqltype and sqltype != 'identity':
            hints[m.group(2).lower()] = sqltype
    return hints


# ------------------------------------------------------------------------------------------------
# Databases and statements

def database_path(name):
    if not re.match(r'^[\w\- ]+$', name):
        raise SqlError("Invalid database name '%s'." % name)
    return os.path.join(DATA, name.lower() + '.db')


def database_names():
    return sorted(f[:-3] for f in os.listdir(DATA) if f.endswith('.db'))


def open_database(name):
    path = database_path(name)
    if not os.path.exists(path):
        raise SqlError("Cannot open database \"%s\" requested by the login. The login failed." % name, 4060)
    db = sqlite3.connect(path, isolation_level=None, timeout=30, check_same_thread=False,
                         detect_types=sqlite3.PARSE_DECLTYPES)
    db.execute('CREATE TABLE IF NOT EXISTS __identity (tbl TEXT, col TEXT, type TEXT)')
    db.execute('CREATE TABLE IF NOT EXISTS __procedures (name TEXT PRIMARY KEY, params TEXT, body TEXT)')
    db.execute('CREATE TABLE IF NOT EXISTS __databases (name TEXT PRIMARY KEY)')
    return db


class Result(object):
    def __init__(self, tokens=b'', rowcount=None, curcmd=0):
        self.tokens, self.rowcount, self.curcmd = tokens, rowcount, curcmd


class Session(object):
    """One client connection: its current database and transaction."""

    def __init__(self, database):
        self.login_database = database
        self.use(database)

    def use(self, name):
        db = open_database(name)
        stored = db.execute('SELECT name FROM __databases').fetchone()
        self.database = stored[0].value if stored else name
        self.db = db

    def reset(self):
        if self.db.in_transaction:
            self.db.execute('ROLLBACK')
        self.use(self.login_database)

    # -- statements
    def execute(self, sql, args):
        results = []
        for statement in split_statements(sql):
            log('  %s  %r' % (statement.replace('\n', ' ')[:400], args))
            results += self.statement(statement, args)
        return results

    def statement(self, st, args):
        first = st.upper().split(None, 1)[0]
        m = FOREIGN_KEY.match(st)
        if m:
            return [self.add_foreign_key(*[unquote(g) for g in m.groups()])]
        if first in ('SET', 'PRINT', 'GO'):
            return [Result()]
        m = re.match(r'(?is)^USE\s+(\[[^\]]+\]|\w+)\s*(.*)$', st)
        if m:
            self.use(unquote(m.group(1)))
            used = Result(envchange(1, b_varchar(self.database), b_varchar(self.database)))
            return [used] + (self.statement(m.group(2), args) if m.group(2) else [])
        if first == 'IF':
            return self.if_statement(st, args)
        m = re.match(r'(?is)^CREATE\s+DATABASE\s+(\[[^\]]+\]|\w+)', st)
        if m:
            return [self.create_database(unquote(m.group(1)))]
        m = re.match(r'(?is)^DROP\s+DATABASE\s+(\[[^\]]+\]|\w+)', st)
        if m:
            name = unquote(m.group(1))
            if name.lower() == 'master' or not os.path.exists(database_path(name)):
                raise SqlError("Cannot drop the database '%s', because it does not exist or you do not have permission." % name, 3701)
            os.remove(database_path(name))
            return [Result()]
        if re.match(r'(?is)^(CREATE|ALTER)\s+PROC', st):
            return [self.create_procedure(st)]
        m = re.match(r'(?is)^DROP\s+PROC(EDURE)?\s+(\S+)', st)
        if m:
            self.db.execute('DELETE FROM __procedures WHERE name = ?', (unquote(m.group(2)).lower(),))
            return [Result()]
        m = re.match(r'(?is)^EXEC(UTE)?\s+(?:(@\w+)\s*=\s*)?([\[\]\w\.]+)\s*(.*)$', st)
        if m:
            return self.exec_procedure(unquote(m.group(3)), m.group(4), args)
        if re.match(r'(?is)^CREATE\s+TABLE', st):
            return [self.create_table(st)]
        return [self.run(rewrite(st), args, type_hints(st))]

    def run(self, sql, args, hints=None):
        try:
            cursor = self.db.execute(sql, args)
        except sqlite3.IntegrityError as e:
            if ' conflicted with the ' in str(e):
                raise SqlError(str(e), 547)
            raise SqlError('Violation of constraint: %s. The statement has been terminated.' % e, 2627)
        except sqlite3.Error as e:
            raise SqlError('%s (in: %s)' % (e, sql[:300]))
        if cursor.description is None:
            first = sql.lstrip().split(None, 1)[0].upper()
            curcmd = {'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5}.get(first, 0)
            return Result(rowcount=cursor.rowcount if curcmd else None, curcmd=curcmd)
        rows = cursor.fetchall()
        names = [d[0] for d in cursor.description]
        types = []
        for i, name in enumerate(names):
            hint = (hints or {}).get(name.lower())
            types.append(hint or self.column_type(name, sql, [r[i] for r in rows if r[i] is not None]))
        plain = [[v.value if isinstance(v, Typed) else v for v in r] for r in rows]
        log('    -> %d row(s) %s' % (len(rows), list(zip(names, types))))
        return Result(result_tokens(names, types, plain), len(rows), 0xC1)

    def column_type(self, name, sql, values):
        if not values:
            return 'nvarchar'
        v = values[0]
        if isinstance(v, Typed):
            if v.type != 'identity':
                return v.type
            for table, sqltype in self.db.execute('SELECT tbl, type FROM __identity WHERE lower(col) = lower(?)', (name,)):
                if re.search(r'(?i)\b%s\b' % re.escape(table.value), sql):
                    return sqltype.value
            return 'int'
        if isinstance(v, bool):
            return 'bit'
        if isinstance(v, int):
            return 'int' if all(-2 ** 31 <= x < 2 ** 31 for x in values) else 'bigint'
        if isinstance(v, float):
            return 'float'
        if isinstance(v, str) and re.match(r'^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d', v):
            return 'datetime'
        return 'nvarchar'

    def create_database(self, name):
        path = database_path(name)
        if name.lower() == 'master' or os.path.exists(path):
            raise SqlError("Database '%s' already exists. Choose a different database name." % name, 1801)
        sqlite3.connect(path).close()
        created = open_database(name)
        created.execute('INSERT INTO __databases (name) VALUES (?)', (name,))
        created.close()
        return Result()

    def create_table(self, st):
        st = re.sub(r'(?i)\[dbo\]\.|\bdbo\.', '', st)
        m = re.match(r'(?is)^CREATE\s+TABLE\s+(\[[^\]]+\]|\w+)\s*\(', st)
        table = unquote(m.group(1))
        close = find_close(st, m.end() - 1)
        identity = None
        parts = []
        for part in split_args(st[m.end():close]):
            part = re.sub(r'(?i)\[(\w+)\]', lambda t: t.group(1).upper() if t.group(1).lower() in DECLARED_LOWER else t.group(0), part)
            part = re.sub(r'(?i)\((max)\)', '(4000)', part)
            part = re.sub(r'(?i)\b(NON)?CLUSTERED\b', '', part)
            part = re.sub(r'(?i)\bWITH\s*\(.*?\)', '', part)
            part = re.sub(r'(?i)\bON\s+\[?PRIMARY\]?', '', part)
            idm = re.match(r'(?is)^(\[?\w+\]?)\s+(\w+)\s+IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?', part)
            if idm:
                identity = (unquote(idm.group(1)), idm.group(2).lower())
                part = '%s INTEGER PRIMARY KEY AUTOINCREMENT' % idm.group(1)
            elif identity and re.match(r'(?is)^(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*\(\s*\[?%s\]?' % re.escape(identity[0]), part):
                continue
            part = re.sub(r'(?i)\bGETDATE\s*\(\s*\)', "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')", part)
            part = re.sub(r"(?<![\w'])N'", "'", part)
            parts.append(part)
        sql = 'CREATE TABLE [%s] (%s)' % (table, ', '.join(parts))
        self.run(sql, {})
        if identity:
            self.db.execute('INSERT INTO __identity (tbl, col, type) VALUES (?, ?, ?)', (table, identity[0], identity[1]))
        return Result()

    def add_foreign_key(self, table, name, column, parent, key):
        """SQLite can't add a foreign key to a table, so triggers refuse what would break it, with
        SQL Server's message."""
        def refuse(verb, when, condition, kind, on, col):
            message = ('The %s statement conflicted with the %s constraint "%s". The conflict occurred in database "%s", table "dbo.%s", column \'%s\'.'
                       % (verb, kind, name, self.database, on, col)).replace("'", "''")
            self.run('CREATE TRIGGER [%s_%s] BEFORE %s WHEN %s BEGIN SELECT RAISE(ABORT, \'%s\'); END'
                     % (name, verb.lower(), when, condition, message), {})
        missing = 'NEW.[%s] IS NOT NULL AND NOT EXISTS (SELECT 1 FROM [%s] WHERE [%s] = NEW.[%s])' % (column, parent, key, column)
        refuse('INSERT', 'INSERT ON [%s]' % table, missing, 'FOREIGN KEY', parent, key)
        refuse('UPDATE', 'UPDATE OF [%s] ON [%s]' % (column, table), missing, 'FOREIGN KEY', parent, key)
        referenced = 'EXISTS (SELECT 1 FROM [%s] WHERE [%s] = OLD.[%s])' % (table, column, key)
        refuse('DELETE', 'DELETE ON [%s]' % parent, referenced, 'REFERENCE', table, column)
        return Result()

    def if_statement(self, st, args):
        """IF <condition> <statement>: the condition ends where a statement starts outside
        parentheses."""
        starters = re.compile(r'(?i)\s(CREATE|DROP|INSERT|UPDATE|DELETE|ALTER|EXEC|EXECUTE|PRINT|SELECT|USE|SET)\b')
        i = next((i for i, c, depth in scan(st, 2) if depth == 0 and starters.match(st, i)), len(st))
        condition, body = st[2:i], st[i:].strip()
        condition = re.sub(r"(?i)\bDB_ID\s*\(\s*N?'([^']*)'\s*\)",
                           lambda m: '1' if m.group(1).lower() == 'master' or os.path.exists(database_path(m.group(1))) else 'NULL', condition)
        condition = re.sub(r"(?i)\bOBJECT_ID\s*\(\s*N?'([^']*)'\s*(,\s*N?'[^']*'\s*)?\)",
                           lambda m: "(SELECT 1 FROM sqlite_master WHERE lower(name) = lower('%s'))" % unquote(m.group(1)).replace("'", "''"),
                           condition)
        value = self.db.execute('SELECT CASE WHEN %s THEN 1 ELSE 0 END' % rewrite(condition), args).fetchone()[0]
        return self.statement(body, args) if value else [Result()]

    def create_procedure(self, st):
        m = re.match(r'(?is)^(CREATE|ALTER)\s+PROC(EDURE)?\s+(\S+)\s*(.*?)\bAS\b\s*(.*)$', st)
        name = unquote(m.group(3)).lower()
        params = []
        declared = m.group(4).strip()
        if declared.startswith('(') and declared.endswith(')'):
            declared = declared[1:-1]
        for p in split_args(declared) if declared else []:
            pm = re.match(r'(?is)^@(\w+)\s+[\w\[\]]+(\s*\([^)]*\))?\s*(=\s*(.+?))?\s*(OUT|OUTPUT)?$', p.strip())
            default = pm.group(4)
            if default is not None:
                default = None if default.upper() == 'NULL' else default.strip("N'")
            params.append((pm.group(1), default))
        body = m.group(5).strip()
        if re.match(r'(?is)^BEGIN\b.*\bEND$', body):
            body = body[5:-3]
        self.db.execute('INSERT OR REPLACE INTO __procedures (name, params, body) VALUES (?, ?, ?)',
                        (name, json.dumps(params), body))
        return Result()

    def exec_procedure(self, name, arg_text, args):
        if name.lower() == 'sp_databases':
            return [self.sp_databases()]
        row = self.db.execute('SELECT params, body FROM __procedures WHERE name = ?', (name.lower(),)).fetchone()
        if row is None:
            raise SqlError("Could not find stored procedure '%s'." % name, 2812)
        params, body = json.loads(row[0].value), row[1].value
        given = {}
        positional = []
        for a in split_args(arg_text) if arg_text.strip() else []:
            am = re.match(r'(?s)^@(\w+)\s*=\s*(.+)$', a)
            value = am.group(2).strip() if am else a
            if value.startswith('@'):
                value = args.get(value[1:])
            elif value.upper() == 'NULL':
                value = None
            else:
                value = value.strip("N'")
            if am:
                given[am.group(1).lower()] = value
            else:
                positional.append(value)
        bound = {}
        for i, (pname, default) in enumerate(params):
            bound[pname] = positional[i] if i < len(positional) else given.get(pname.lower(), default)
        results = [r for r in self.execute(body, bound) if r.tokens]
        return results or [Result()]

    def sp_databases(self):
        rows = [[n, 0, None] for n in ['master'] + [self.stored_name(n) for n in database_names() if n != 'master']]
        return Result(result_tokens(['DATABASE_NAME', 'DATABASE_SIZE', 'REMARKS'], ['nvarchar', 'int', 'nvarchar'], rows), len(rows), 0xC1)

    def stored_name(self, file_name):
        db = open_database(file_name)
        stored = db.execute('SELECT name FROM __databases').fetchone()
        db.close()
        return stored[0].value if stored else file_name


DECLARED_LOWER = set(k.lower() for k in DECLARED)
NAME = r'(?:\[?dbo\]?\.)?(\[[^\]]+\]|\w+)'
FOREIGN_KEY = re.compile(r'(?is)^ALTER\s+TABLE\s+%s\s+(?:WITH\s+CHECK\s+)?ADD\s+CONSTRAINT\s+%s\s+FOREIGN\s+KEY\s*\(\s*%s\s*\)\s*REFERENCES\s+%s\s*\(\s*%s\s*\)\s*$'
                         % (NAME, NAME, NAME, NAME, NAME))


# ------------------------------------------------------------------------------------------------
# Protocol

class Handler(socketserver.BaseRequestHandler):
    def recv_exact(self, n):
        b = b''
        while len(b) < n:
            c = self.request.recv(n - len(b))
            if not c:
                raise EOFError
            b += c
        return b

    def read_message(self):
        data, reset = b'', False
        while True:
            h = self.recv_exact(8)
            kind, status, length = h[0], h[1], struct.unpack('>H', h[2:4])[0]
            reset = reset or bool(status & 0x18)
            data += self.recv_exact(length - 8)
            if status & 1:
                return kind, reset, data

    def send(self, payload, kind=4):
        size = self.packet_size - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        for i, c in enumerate(chunks):
            self.request.sendall(struct.pack('>BBHHBB', kind, 1 if i == len(chunks) - 1 else 0, len(c) + 8, 0, (i + 1) & 255, 0) + c)

    def handle(self):
        self.packet_size, self.session = 4096, None
        try:
            while True:
                kind, reset, data = self.read_message()
                if reset and self.session:
                    self.session.reset()
                if kind == 0x12:
                    self.prelogin()
                elif kind == 0x10:
                    self.login(data)
                elif kind == 0x01:
                    self.batch(data)
                elif kind == 0x03:
                    self.rpc(data)
                elif kind == 0x0E:
                    self.transaction(data)
                elif kind == 0x06:
                    self.send(done(0x0020))
                else:
                    self.send(error_token('Unsupported request') + done(2))
        except (EOFError, ConnectionError):
            pass

    def prelogin(self):
        options = [(0, bytes([10, 50, 0x06, 0x40, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        header_len = 5 * len(options) + 1
        header = body = b''
        for t, v in options:
            header += struct.pack('>BHH', t, header_len + len(body), len(v))
            body += v
        self.send(header + b'\xff' + body)

    def login(self, d):
        def field(offset):
            ib, cch = struct.unpack_from('<HH', d, offset)
            return d[ib:ib + cch * 2].decode('utf-16-le')
        database = field(68) or 'master'
        self.packet_size = min(max(struct.unpack_from('<I', d, 8)[0], 512), 32767)
        try:
            self.session = Session(database)
        except SqlError as e:
            self.send(error_token(e.args[0], e.number) + done(2))
            return
        log('login %s to %s' % (field(40), database))
        self.send(envchange(1, b_varchar(self.session.database), b_varchar('master'))
                  + envchange(7, b'\x05' + COLLATION, b'\x00')
                  + envchange(2, b_varchar('us_english'), b_varchar(''))
                  + tok_len(0xAD, b'\x01' + bytes([0x73, 0x0B, 0x00, 0x03]) + b_varchar('Microsoft SQL Server') + bytes([10, 50, 0x06, 0x40]))
                  + envchange(4, b_varchar(str(self.packet_size)), b_varchar('4096'))
                  + done(0))

    def respond(self, results, tok, final):
        out = b''
        for r in results:
            out += r.tokens + done(0x0001 | (0x10 if r.rowcount is not None else 0), r.curcmd, r.rowcount or 0, tok=tok)
        return out + final

    def batch(self, d):
        sql = d[struct.unpack_from('<I', d, 0)[0]:].decode('utf-16-le')
        log('batch')
        try:
            results = self.session.execute(sql, {})
            out = b''
            for i, r in enumerate(results):
                more = 0x0001 if i < len(results) - 1 else 0
                out += r.tokens + done(more | (0x10 if r.rowcount is not None else 0), r.curcmd, r.rowcount or 0)
            self.send(out or done(0))
        except SqlError as e:
            log('  error: %s' % e)
            self.send(error_token(e.args[0], e.number) + done(0x0002))

    def rpc(self, d):
        r = Reader(d, struct.unpack_from('<I', d, 0)[0])
        n = r.u16()
        proc = 'sp_executesql' if n == 0xFFFF and r.u16() == 10 else r.take(n * 2).decode('utf-16-le') if n != 0xFFFF else '?'
        r.u16()
        params = []
        while not r.eof() and r.b[r.i] not in (0x80, 0xFF):
            params.append(read_param(r))
        log('rpc %s' % proc)
        try:
            if proc.lower() == 'sp_executesql':
                args = dict((name.lstrip('@'), value) for name, _, value in params[2:])
                results = self.session.execute(params[0][2], args)
            else:
                args = dict((name.lstrip('@'), value) for name, _, value in params)
                text = ', '.join('%s = @%s' % (name, name.lstrip('@')) for name, _, _ in params if name)
                results = self.session.exec_procedure(unquote(proc), text, args)
            out = self.respond(results, 0xFF, b'\x79' + struct.pack('<i', 0))
            for i, (name, status, value) in enumerate(params):
                if status & 1:
                    out += b'\xAC' + struct.pack('<H', i) + b_varchar(name) + b'\x01' + struct.pack('<IH', 0, 1) + typeinfo('int') + value_bytes('int', 0)
            self.send(out + done(0, 0, 0, tok=0xFE))
        except SqlError as e:
            log('  error: %s' % e)
            self.send(error_token(e.args[0], e.number) + done(0x0002, 0, 0, tok=0xFE))

    def transaction(self, d):
        r = Reader(d, struct.unpack_from('<I', d, 0)[0])
        request = r.u16()
        db = self.session.db
        if request == 5:
            db.execute('BEGIN')
            self.send(envchange(8, b'\x08' + struct.pack('<Q', 1), b'\x00') + done(0))
        elif request in (7, 8):
            if db.in_transaction:
                db.execute('COMMIT' if request == 7 else 'ROLLBACK')
            self.send(envchange(9 if request == 7 else 10, b'\x00', b'\x08' + struct.pack('<Q', 1)) + done(0))
        else:
            self.send(error_token('Transaction request %d is not supported' % request) + done(2))


def main():
    global DATA, LOG
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser(description='SQL Server stand-in: TDS on 127.0.0.1, T-SQL run on SQLite')
    parser.add_argument('--port', type=int, default=1433)
    parser.add_argument('--data', default=os.environ.get('SQLSERVER_DATA') or os.path.join(here, '..', '..', '.sqlserver-data'))
    parser.add_argument('--log')
    parser.add_argument('--run', nargs='+', metavar='SCRIPT', help='run T-SQL scripts (- for standard input), batches split on GO lines, then exit')
    options = parser.parse_args()
    DATA = os.path.abspath(options.data)
    os.makedirs(DATA, exist_ok=True)
    if not os.path.exists(database_path('master')):
        sqlite3.connect(database_path('master')).close()
    if options.run:
        for script in options.run:
            session = Session('master')
            text = sys.stdin.read() if script == '-' else open(script, encoding='utf-8-sig').read()
            for batch in re.split(r'(?im)^[ \t]*GO[ \t]*$', text):
                if batch.strip():
                    session.execute(batch, {})
            print('ran ' + script)
        return
    LOG = open(options.log, 'a') if options.log else None
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(('127.0.0.1', options.port), Handler)
    server.daemon_threads = True
    print('SQL Server stand-in on 127.0.0.1:%d, data in %s' % (options.port, DATA), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
