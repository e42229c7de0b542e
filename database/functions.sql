-- What the T-SQL fragments of the code need on PostgreSQL 15 (see README, "database").
set client_min_messages = warning;
-- Idempotent: run by setup.sh before schema.sql.
set role sige;
create extension if not exists unaccent;

-- GETDATE(): the server's local clock, without time zone
create or replace function getdate() returns timestamp language sql stable as $$ select localtimestamp $$;

-- DATEADD(d, n, x): the builder quotes the datepart ('d'); the result keeps the type of x
create or replace function dateadd(part text, n integer, x timestamp) returns timestamp language sql immutable as $$
  select x + case lower(part)
    when 'd' then make_interval(days => n) when 'dd' then make_interval(days => n) when 'day' then make_interval(days => n)
    when 'm' then make_interval(months => n) when 'mm' then make_interval(months => n) when 'month' then make_interval(months => n)
    when 'yy' then make_interval(years => n) when 'yyyy' then make_interval(years => n) when 'year' then make_interval(years => n)
    when 'hh' then make_interval(hours => n) when 'hour' then make_interval(hours => n)
    when 'mi' then make_interval(mins => n) when 'n' then make_interval(mins => n) when 'minute' then make_interval(mins => n)
    when 'ss' then make_interval(secs => n) when 's' then make_interval(secs => n) when 'second' then make_interval(secs => n)
    when 'wk' then make_interval(weeks => n) when 'ww' then make_interval(weeks => n) when 'week' then make_interval(weeks => n) end $$;
create or replace function dateadd(part text, n integer, x date) returns date language sql immutable as $$
  select dateadd(part, n, x::timestamp)::date $$;

-- LEN: length without trailing blanks; YEAR
create or replace function len(s text) returns integer language sql immutable as $$ select length(rtrim(s)) $$;
create or replace function year(x timestamp) returns integer language sql immutable as $$ select extract(year from x)::integer $$;
create or replace function year(x date) returns integer language sql immutable as $$ select extract(year from x)::integer $$;

-- ISNULL(a, b)
create or replace function isnull(a anycompatible, b anycompatible) returns anycompatible language sql immutable as $$ select coalesce(a, b) $$;
-- ISNULL(bit column, 0/1), also for COALESCE(bit column, 0/1), which the builder writes as ISNULL
create or replace function isnull(a boolean, b integer) returns boolean language sql immutable as $$ select coalesce(a, b <> 0) $$;

-- '+' between strings
create or replace function sige_concat(a text, b text) returns text language sql immutable strict as $$ select a || b $$;
do $$ begin
  if not exists (select 1 from pg_operator where oprname = '+' and oprleft = 'text'::regtype and oprright = 'text'::regtype) then
    create operator + (leftarg = text, rightarg = text, function = sige_concat);
  end if;
end $$;

-- bit columns (boolean here) compared with 0/1: deleted = 0, Activa = 1, Transferido = @Transferido
create or replace function sige_booleq(a boolean, b integer) returns boolean language sql immutable strict as $$ select a = (b <> 0) $$;
create or replace function sige_boolne(a boolean, b integer) returns boolean language sql immutable strict as $$ select a <> (b <> 0) $$;
do $$ begin
  if not exists (select 1 from pg_operator where oprname = '=' and oprleft = 'boolean'::regtype and oprright = 'integer'::regtype) then
    create operator = (leftarg = boolean, rightarg = integer, function = sige_booleq, negator = <>);
    create operator <> (leftarg = boolean, rightarg = integer, function = sige_boolne, negator = =);
  end if;
end $$;

-- CAST(bigint AS BIT), e.g. CAST(COALESCE(refX, 0) AS BIT) (the builder writes "as boolean"); a cast between
-- built-in types needs the superuser
reset role;
create or replace function sige_int8_bool(a bigint) returns boolean language sql immutable strict as $$ select a <> 0 $$;
do $$ begin
  if not exists (select 1 from pg_cast where castsource = 'bigint'::regtype and casttarget = 'boolean'::regtype) then
    create cast (bigint as boolean) with function sige_int8_bool(bigint);
  end if;
end $$;
set role sige;

-- a COLLATE Latin1_general_CI_AI like b COLLATE Latin1_general_CI_AI: the builder writes a ~~~ b
create or replace function sige_like_ci_ai(a text, b text) returns boolean language sql stable strict as $$
  select unaccent(lower(a)) like unaccent(lower(b)) $$;
do $$ begin
  if not exists (select 1 from pg_operator where oprname = '~~~') then
    create operator ~~~ (leftarg = text, rightarg = text, function = sige_like_ci_ai);
  end if;
end $$;

-- a number like a text (the gatehouse's "CardNumber like @n"): T-SQL compares the number's text
create or replace function sige_int8_like(a bigint, b text) returns boolean language sql immutable strict as $$ select a::text like b $$;
do $$ begin
  if not exists (select 1 from pg_operator where oprname = '~~' and oprleft = 'bigint'::regtype and oprright = 'text'::regtype) then
    create operator ~~ (leftarg = bigint, rightarg = text, function = sige_int8_like);
  end if;
end $$;
