-- Seed database MySync0 (SQLite, opened through the SQL Server Compact stand-in in stubs/).
-- Built into the program's folder by MySync.csproj (target BuildSeedDatabase); Form1 copies it
-- to <home>/CompareDiff\mySync on first start.

-- Saved scenes.
CREATE TABLE syncs (
    syncId      INTEGER PRIMARY KEY AUTOINCREMENT,
    syncName    NVARCHAR(200),
    sourcePath  NVARCHAR(500),
    destPath    NVARCHAR(500),
    comments    NVARCHAR(1000),
    indate      DATETIME,
    workingMode INT,
    info        NVARCHAR(1000)
);

-- One row per file/folder of a scene's snapshot.
CREATE TABLE subSyncs (
    subSyncId     BIGINT NOT NULL,
    syncId        BIGINT NOT NULL,
    subSourcePath NVARCHAR(500),
    subDestPath   NVARCHAR(500),
    sourceModTime DATETIME,
    destModTime   DATETIME,
    sourceSize    BIGINT,
    destSize      BIGINT,
    subType       INT,
    level         INT,
    upSyncId      BIGINT,
    PRIMARY KEY (subSyncId, syncId)
);

-- Settings and licence state, read by key and (rows 3-8) by position.
CREATE TABLE ParaMeters (
    paraId    INT NOT NULL PRIMARY KEY,
    paraValue NVARCHAR(500),
    paraTime  BIGINT,
    paraDesc  NVARCHAR(500)
);

-- FTP login of a scene side (whichSide 2 = destination, 20 = source).
CREATE TABLE ftpInfo (
    id         BIGINT NOT NULL PRIMARY KEY,
    syncId     BIGINT,
    whichSide  INT,
    serverName NVARCHAR(500),
    userName   NVARCHAR(200),
    password   NVARCHAR(200)
);

-- Recent source/destination pairs.
CREATE TABLE selectHistory (
    id               INTEGER PRIMARY KEY AUTOINCREMENT,
    indate           DATETIME,
    sourcePath       NVARCHAR(500),
    destPath         NVARCHAR(500),
    sourceFolderMode INT,
    destFolderMode   INT
);

INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (1, '', 0);
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (2, '1818', 0);  -- registration: 1818 fresh, trial not started
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (3, '', 0);      -- 3-8: stored hardware ids
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (4, '', 0);
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (5, '', 0);
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (6, '', 0);
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (7, '', 0);
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (8, '', 0);
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (9, '', 0);
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (10, '0', 0);    -- licence check
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (11, 'all', 0);  -- extension filter
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (12, 'yes', 0);  -- show legend
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (13, 'yes', 0);  -- ignore folder diff
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (14, 'no', 0);   -- distinguish file-name case
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (15, 'no', 0);   -- expand folders when scanning
INSERT INTO ParaMeters (paraId, paraValue, paraTime) VALUES (16, '1', 0);    -- sort scenes by: 1 name, 2 time
