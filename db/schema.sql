-- Tables and stored procedures of the record classes in 001_Entity, for MariaDB.
-- Each table has one column for each property of its class, named as the property; each has
-- esp_<Table>_Insert (key INOUT), _Update, _Select (every row when KeyValue is NULL) and _Delete.

CREATE TABLE IF NOT EXISTS Configs (
	ID INT AUTO_INCREMENT PRIMARY KEY,
	SystemName VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS Emails (
	EmailID INT AUTO_INCREMENT PRIMARY KEY,
	Content TEXT,
	Title VARCHAR(255),
	EmplID INT,
	CreateDate DATETIME,
	Source VARCHAR(255),
	`Keys` VARCHAR(255),
	Uri VARCHAR(255),
	State INT
);

CREATE TABLE IF NOT EXISTS Employees (
	EmplID INT AUTO_INCREMENT PRIMARY KEY,
	UserName VARCHAR(255),
	LoginName VARCHAR(255),
	Email VARCHAR(255),
	Psw VARCHAR(255),
	QQ VARCHAR(255),
	MSN VARCHAR(255),
	Mobile VARCHAR(255),
	Tel VARCHAR(255),
	Mac VARCHAR(255),
	Industry VARCHAR(255),
	Province VARCHAR(255),
	City VARCHAR(255),
	Web VARCHAR(255),
	LogTimes INT,
	LastLogTime DATETIME,
	IsLogin INT,
	RegDate DATETIME,
	InvalidDate DATETIME,
	OpenTime DATETIME
);

CREATE TABLE IF NOT EXISTS Filter (
	FilterID INT AUTO_INCREMENT PRIMARY KEY,
	Content VARCHAR(255),
	EmplID INT,
	State INT
);

CREATE TABLE IF NOT EXISTS KeyWordsHis (
	KeyID INT AUTO_INCREMENT PRIMARY KEY,
	KeyWords VARCHAR(255),
	Sentence VARCHAR(255),
	LessOne VARCHAR(255),
	Besides VARCHAR(255),
	CreateDate DATETIME,
	SearchEngines VARCHAR(255),
	EmplID INT
);

CREATE TABLE IF NOT EXISTS Logs (
	LogID INT AUTO_INCREMENT PRIMARY KEY,
	EmplID INT,
	Url VARCHAR(255),
	CreateDate DATETIME,
	KeyWordsID INT
);

CREATE TABLE IF NOT EXISTS Regexes (
	RegexID INT AUTO_INCREMENT PRIMARY KEY,
	Regex VARCHAR(255),
	Type VARCHAR(255),
	State INT
);

CREATE TABLE IF NOT EXISTS Roles (
	RoleID INT AUTO_INCREMENT PRIMARY KEY,
	EmplID INT,
	EmplPower VARCHAR(255),
	State INT
);

CREATE TABLE IF NOT EXISTS SearchEngines (
	EngineID INT AUTO_INCREMENT PRIMARY KEY,
	EngineName VARCHAR(255),
	ParameterUrl VARCHAR(255),
	Url VARCHAR(255),
	Area VARCHAR(255),
	Memo VARCHAR(255),
	ParentID INT,
	State INT
);

DELIMITER //

-- Configs
CREATE OR REPLACE PROCEDURE esp_Configs_Insert(INOUT ID INT, SystemName VARCHAR(255))
BEGIN
	INSERT INTO Configs (SystemName) VALUES (SystemName);
	SET ID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_Configs_Update(ID INT, SystemName VARCHAR(255))
BEGIN
	UPDATE Configs SET Configs.SystemName = SystemName WHERE Configs.ID = ID;
END//
CREATE OR REPLACE PROCEDURE esp_Configs_Select(KeyValue INT)
BEGIN
	SELECT * FROM Configs WHERE KeyValue IS NULL OR Configs.ID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_Configs_Delete(KeyValue INT)
BEGIN
	DELETE FROM Configs WHERE Configs.ID = KeyValue;
END//

-- Emails
CREATE OR REPLACE PROCEDURE esp_Emails_Insert(INOUT EmailID INT, Content TEXT, Title VARCHAR(255), EmplID INT,
	CreateDate DATETIME, Source VARCHAR(255), `Keys` VARCHAR(255), Uri VARCHAR(255), State INT)
BEGIN
	INSERT INTO Emails (Content, Title, EmplID, CreateDate, Source, `Keys`, Uri, State)
	VALUES (Content, Title, EmplID, CreateDate, Source, `Keys`, Uri, State);
	SET EmailID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_Emails_Update(EmailID INT, Content TEXT, Title VARCHAR(255), EmplID INT,
	CreateDate DATETIME, Source VARCHAR(255), `Keys` VARCHAR(255), Uri VARCHAR(255), State INT)
BEGIN
	UPDATE Emails SET Emails.Content = Content, Emails.Title = Title, Emails.EmplID = EmplID,
		Emails.CreateDate = CreateDate, Emails.Source = Source, Emails.`Keys` = `Keys`, Emails.Uri = Uri,
		Emails.State = State
	WHERE Emails.EmailID = EmailID;
END//
CREATE OR REPLACE PROCEDURE esp_Emails_Select(KeyValue INT)
BEGIN
	SELECT * FROM Emails WHERE KeyValue IS NULL OR Emails.EmailID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_Emails_Delete(KeyValue INT)
BEGIN
	DELETE FROM Emails WHERE Emails.EmailID = KeyValue;
END//

-- Employees
CREATE OR REPLACE PROCEDURE esp_Employees_Insert(INOUT EmplID INT, UserName VARCHAR(255), LoginName VARCHAR(255),
	Email VARCHAR(255), Psw VARCHAR(255), QQ VARCHAR(255), MSN VARCHAR(255), Mobile VARCHAR(255), Tel VARCHAR(255),
	Mac VARCHAR(255), Industry VARCHAR(255), Province VARCHAR(255), City VARCHAR(255), Web VARCHAR(255),
	LogTimes INT, LastLogTime DATETIME, IsLogin INT, RegDate DATETIME, InvalidDate DATETIME, OpenTime DATETIME)
BEGIN
	INSERT INTO Employees (UserName, LoginName, Email, Psw, QQ, MSN, Mobile, Tel, Mac, Industry, Province, City, Web,
		LogTimes, LastLogTime, IsLogin, RegDate, InvalidDate, OpenTime)
	VALUES (UserName, LoginName, Email, Psw, QQ, MSN, Mobile, Tel, Mac, Industry, Province, City, Web,
		LogTimes, LastLogTime, IsLogin, RegDate, InvalidDate, OpenTime);
	SET EmplID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_Employees_Update(EmplID INT, UserName VARCHAR(255), LoginName VARCHAR(255),
	Email VARCHAR(255), Psw VARCHAR(255), QQ VARCHAR(255), MSN VARCHAR(255), Mobile VARCHAR(255), Tel VARCHAR(255),
	Mac VARCHAR(255), Industry VARCHAR(255), Province VARCHAR(255), City VARCHAR(255), Web VARCHAR(255),
	LogTimes INT, LastLogTime DATETIME, IsLogin INT, RegDate DATETIME, InvalidDate DATETIME, OpenTime DATETIME)
BEGIN
	UPDATE Employees SET Employees.UserName = UserName, Employees.LoginName = LoginName, Employees.Email = Email,
		Employees.Psw = Psw, Employees.QQ = QQ, Employees.MSN = MSN, Employees.Mobile = Mobile, Employees.Tel = Tel,
		Employees.Mac = Mac, Employees.Industry = Industry, Employees.Province = Province, Employees.City = City,
		Employees.Web = Web, Employees.LogTimes = LogTimes, Employees.LastLogTime = LastLogTime,
		Employees.IsLogin = IsLogin, Employees.RegDate = RegDate, Employees.InvalidDate = InvalidDate,
		Employees.OpenTime = OpenTime
	WHERE Employees.EmplID = EmplID;
END//
CREATE OR REPLACE PROCEDURE esp_Employees_Select(KeyValue INT)
BEGIN
	SELECT * FROM Employees WHERE KeyValue IS NULL OR Employees.EmplID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_Employees_Delete(KeyValue INT)
BEGIN
	DELETE FROM Employees WHERE Employees.EmplID = KeyValue;
END//

-- Filter
CREATE OR REPLACE PROCEDURE esp_Filter_Insert(INOUT FilterID INT, Content VARCHAR(255), EmplID INT, State INT)
BEGIN
	INSERT INTO Filter (Content, EmplID, State) VALUES (Content, EmplID, State);
	SET FilterID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_Filter_Update(FilterID INT, Content VARCHAR(255), EmplID INT, State INT)
BEGIN
	UPDATE Filter SET Filter.Content = Content, Filter.EmplID = EmplID, Filter.State = State
	WHERE Filter.FilterID = FilterID;
END//
CREATE OR REPLACE PROCEDURE esp_Filter_Select(KeyValue INT)
BEGIN
	SELECT * FROM Filter WHERE KeyValue IS NULL OR Filter.FilterID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_Filter_Delete(KeyValue INT)
BEGIN
	DELETE FROM Filter WHERE Filter.FilterID = KeyValue;
END//

-- KeyWordsHis
CREATE OR REPLACE PROCEDURE esp_KeyWordsHis_Insert(INOUT KeyID INT, KeyWords VARCHAR(255), Sentence VARCHAR(255),
	LessOne VARCHAR(255), Besides VARCHAR(255), CreateDate DATETIME, SearchEngines VARCHAR(255), EmplID INT)
BEGIN
	INSERT INTO KeyWordsHis (KeyWords, Sentence, LessOne, Besides, CreateDate, SearchEngines, EmplID)
	VALUES (KeyWords, Sentence, LessOne, Besides, CreateDate, SearchEngines, EmplID);
	SET KeyID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_KeyWordsHis_Update(KeyID INT, KeyWords VARCHAR(255), Sentence VARCHAR(255),
	LessOne VARCHAR(255), Besides VARCHAR(255), CreateDate DATETIME, SearchEngines VARCHAR(255), EmplID INT)
BEGIN
	UPDATE KeyWordsHis SET KeyWordsHis.KeyWords = KeyWords, KeyWordsHis.Sentence = Sentence,
		KeyWordsHis.LessOne = LessOne, KeyWordsHis.Besides = Besides, KeyWordsHis.CreateDate = CreateDate,
		KeyWordsHis.SearchEngines = SearchEngines, KeyWordsHis.EmplID = EmplID
	WHERE KeyWordsHis.KeyID = KeyID;
END//
CREATE OR REPLACE PROCEDURE esp_KeyWordsHis_Select(KeyValue INT)
BEGIN
	SELECT * FROM KeyWordsHis WHERE KeyValue IS NULL OR KeyWordsHis.KeyID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_KeyWordsHis_Delete(KeyValue INT)
BEGIN
	DELETE FROM KeyWordsHis WHERE KeyWordsHis.KeyID = KeyValue;
END//

-- Logs
CREATE OR REPLACE PROCEDURE esp_Logs_Insert(INOUT LogID INT, EmplID INT, Url VARCHAR(255), CreateDate DATETIME,
	KeyWordsID INT)
BEGIN
	INSERT INTO Logs (EmplID, Url, CreateDate, KeyWordsID) VALUES (EmplID, Url, CreateDate, KeyWordsID);
	SET LogID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_Logs_Update(LogID INT, EmplID INT, Url VARCHAR(255), CreateDate DATETIME,
	KeyWordsID INT)
BEGIN
	UPDATE Logs SET Logs.EmplID = EmplID, Logs.Url = Url, Logs.CreateDate = CreateDate, Logs.KeyWordsID = KeyWordsID
	WHERE Logs.LogID = LogID;
END//
CREATE OR REPLACE PROCEDURE esp_Logs_Select(KeyValue INT)
BEGIN
	SELECT * FROM Logs WHERE KeyValue IS NULL OR Logs.LogID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_Logs_Delete(KeyValue INT)
BEGIN
	DELETE FROM Logs WHERE Logs.LogID = KeyValue;
END//

-- Regexes
CREATE OR REPLACE PROCEDURE esp_Regexes_Insert(INOUT RegexID INT, Regex VARCHAR(255), Type VARCHAR(255), State INT)
BEGIN
	INSERT INTO Regexes (Regex, Type, State) VALUES (Regex, Type, State);
	SET RegexID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_Regexes_Update(RegexID INT, Regex VARCHAR(255), Type VARCHAR(255), State INT)
BEGIN
	UPDATE Regexes SET Regexes.Regex = Regex, Regexes.Type = Type, Regexes.State = State
	WHERE Regexes.RegexID = RegexID;
END//
CREATE OR REPLACE PROCEDURE esp_Regexes_Select(KeyValue INT)
BEGIN
	SELECT * FROM Regexes WHERE KeyValue IS NULL OR Regexes.RegexID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_Regexes_Delete(KeyValue INT)
BEGIN
	DELETE FROM Regexes WHERE Regexes.RegexID = KeyValue;
END//

-- Roles
CREATE OR REPLACE PROCEDURE esp_Roles_Insert(INOUT RoleID INT, EmplID INT, EmplPower VARCHAR(255), State INT)
BEGIN
	INSERT INTO Roles (EmplID, EmplPower, State) VALUES (EmplID, EmplPower, State);
	SET RoleID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_Roles_Update(RoleID INT, EmplID INT, EmplPower VARCHAR(255), State INT)
BEGIN
	UPDATE Roles SET Roles.EmplID = EmplID, Roles.EmplPower = EmplPower, Roles.State = State
	WHERE Roles.RoleID = RoleID;
END//
CREATE OR REPLACE PROCEDURE esp_Roles_Select(KeyValue INT)
BEGIN
	SELECT * FROM Roles WHERE KeyValue IS NULL OR Roles.RoleID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_Roles_Delete(KeyValue INT)
BEGIN
	DELETE FROM Roles WHERE Roles.RoleID = KeyValue;
END//

-- SearchEngines
CREATE OR REPLACE PROCEDURE esp_SearchEngines_Insert(INOUT EngineID INT, EngineName VARCHAR(255),
	ParameterUrl VARCHAR(255), Url VARCHAR(255), Area VARCHAR(255), Memo VARCHAR(255), ParentID INT, State INT)
BEGIN
	INSERT INTO SearchEngines (EngineName, ParameterUrl, Url, Area, Memo, ParentID, State)
	VALUES (EngineName, ParameterUrl, Url, Area, Memo, ParentID, State);
	SET EngineID = LAST_INSERT_ID();
END//
CREATE OR REPLACE PROCEDURE esp_SearchEngines_Update(EngineID INT, EngineName VARCHAR(255),
	ParameterUrl VARCHAR(255), Url VARCHAR(255), Area VARCHAR(255), Memo VARCHAR(255), ParentID INT, State INT)
BEGIN
	UPDATE SearchEngines SET SearchEngines.EngineName = EngineName, SearchEngines.ParameterUrl = ParameterUrl,
		SearchEngines.Url = Url, SearchEngines.Area = Area, SearchEngines.Memo = Memo,
		SearchEngines.ParentID = ParentID, SearchEngines.State = State
	WHERE SearchEngines.EngineID = EngineID;
END//
CREATE OR REPLACE PROCEDURE esp_SearchEngines_Select(KeyValue INT)
BEGIN
	SELECT * FROM SearchEngines WHERE KeyValue IS NULL OR SearchEngines.EngineID = KeyValue;
END//
CREATE OR REPLACE PROCEDURE esp_SearchEngines_Delete(KeyValue INT)
BEGIN
	DELETE FROM SearchEngines WHERE SearchEngines.EngineID = KeyValue;
END//

DELIMITER ;
