-- Language file WTLang.mdb: the translations (MdbWTLangDataSource, WTLanguageEntryEntity), as SQLite DDL
-- for the database stand-in (stubs/Jet). An entry is found by Application, Object and Name.
PRAGMA journal_mode=WAL;

CREATE TABLE [Translations] (
	[Application] VARCHAR(255) COLLATE NOCASE NOT NULL,
	[Object] VARCHAR(255) COLLATE NOCASE NOT NULL,
	[Name] VARCHAR(255) COLLATE NOCASE NOT NULL,
	[Caption] TEXT COLLATE NOCASE,
	[ToolTip] TEXT COLLATE NOCASE,
	[HelpContextId] INT,
	PRIMARY KEY ([Application], [Object], [Name])
);
