-- The stand-in BLSoft library's own tables (stubs/BLSoft.cs): heartbeats and data sources.
CREATE TABLE IF NOT EXISTS agent_status (
    module VARCHAR(64) NOT NULL PRIMARY KEY,
    ok TINYINT NOT NULL,
    message VARCHAR(1024) NOT NULL,
    interval_minutes INT NOT NULL,
    updated DATETIME NOT NULL
);
CREATE TABLE IF NOT EXISTS sources (
    id INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(255) NOT NULL,
    display_name VARCHAR(255) NOT NULL,
    type VARCHAR(32) NOT NULL,
    url VARCHAR(1024) NOT NULL,
    description VARCHAR(1024) NULL
);
