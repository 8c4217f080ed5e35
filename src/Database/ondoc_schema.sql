-- OnDoc's schema for the Versandstrasse on PostgreSQL, in its plainest working form. Safe to load again.

-- The documents: the Word file (.docx) of each, with its document type.
create table if not exists dokument (
    dokumentid    varchar(50) primary key,
    dokumenttypnr integer not null,
    dokument      bytea not null
);

-- The Versandstrasse parameters per document type.
create table if not exists versandstrasse_parameter (
    dokumenttypnr integer primary key,
    logo          boolean not null default true,
    logocolor     boolean not null default false,
    logotop       integer not null default 0,
    logoleft      integer not null default 0,
    logoheight    integer not null default 0,
    logowidth     integer not null default 0,
    pages         varchar(50) not null default '1',
    vscript       text not null default ''
);

-- The parameters for the document's type, or for doktyp where given.
create or replace function ondoc_get_versandstrasse_parameter(dokumentid text, doktyp text default null)
returns table (logo boolean, logocolor boolean, logotop integer, logoleft integer, logoheight integer,
               logowidth integer, pages varchar, vscript text)
language sql stable as $$
    select p.logo, p.logocolor, p.logotop, p.logoleft, p.logoheight, p.logowidth, p.pages, p.vscript
    from versandstrasse_parameter p
    where p.dokumenttypnr = coalesce(ondoc_get_versandstrasse_parameter.doktyp::integer,
        (select d.dokumenttypnr from dokument d where d.dokumentid = ondoc_get_versandstrasse_parameter.dokumentid))
$$;

-- The Word file of a document (OnDocOffice.OfficeToPDF reads it).
create or replace function ondoc_get_dokument(dokumentid text)
returns table (dokument bytea)
language sql stable as $$
    select d.dokument from dokument d where d.dokumentid = ondoc_get_dokument.dokumentid
$$;
