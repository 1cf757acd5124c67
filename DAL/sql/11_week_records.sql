-- 周会议纪要、周握手（IsConsensus 为 1 即已达成一致）与周计划提醒，与月度的相同

CREATE OR REPLACE TABLE DS_WeekMeetRecord (
  MeetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MeetTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  MeetContent TEXT,
  MeetPath VARCHAR(500) NOT NULL DEFAULT '',
  WeekDate INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_WeekHandShake (
  HandShakeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Sponsor VARCHAR(100) NOT NULL DEFAULT '',
  Participant VARCHAR(100) NOT NULL DEFAULT '',
  HandShakeContents TEXT,
  IsConsensus INT NOT NULL DEFAULT 0,
  WeekDate INT NOT NULL DEFAULT 0,
  MeetingContent TEXT
);

-- 周提醒：发起人（PlanSponsor）写给部门（DepartmentName）的上周与本周提醒，被提醒的是该部门的用户
CREATE OR REPLACE TABLE DS_WeekRemind (
  RemindId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PlanSponsor VARCHAR(50) NOT NULL DEFAULT '',
  DepartmentName VARCHAR(100) NOT NULL DEFAULT '',
  WeekDate INT NOT NULL DEFAULT 0,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PrvWeekRemind TEXT,
  TheWeekRemind TEXT
);

-- 周会议纪要：增加（列按 WeekMeetRecord.field 的顺序）、按会议时间编辑、删除、查询（全部的过程名为 Select_MeetRecord，见 09_month_records.sql）
CREATE OR REPLACE PROCEDURE Insert_WeekMeetRecord(IN MeetTime DATETIME, IN MeetContent TEXT, IN MeetPath VARCHAR(500), IN WeekDate INT)
  INSERT INTO DS_WeekMeetRecord (MeetTime, MeetContent, MeetPath, WeekDate)
  VALUES (IFNULL(MeetTime, NOW()), MeetContent, IFNULL(MeetPath, ''), IFNULL(WeekDate, 0));
CREATE OR REPLACE PROCEDURE Update_WeekMeetRecordByMeetTime(IN MeetContent TEXT, IN MeetPath VARCHAR(500), IN MeetTime DATETIME)
  UPDATE DS_WeekMeetRecord m SET m.MeetContent = MeetContent, m.MeetPath = IFNULL(MeetPath, '') WHERE m.MeetTime = MeetTime;
CREATE OR REPLACE PROCEDURE Del_WeekMeetRecordByMeetId(IN MeetId INT)
  DELETE FROM DS_WeekMeetRecord WHERE DS_WeekMeetRecord.MeetId = MeetId;
CREATE OR REPLACE PROCEDURE Select_WeekMeetRecordByMeetId(IN MeetId INT) SELECT m.* FROM DS_WeekMeetRecord m WHERE m.MeetId = MeetId;
CREATE OR REPLACE PROCEDURE Select_WeekMeetRecordByMeetTime(IN MeetTime DATETIME)
  SELECT m.* FROM DS_WeekMeetRecord m WHERE DATE(m.MeetTime) = DATE(MeetTime) ORDER BY m.MeetTime;
CREATE OR REPLACE PROCEDURE Select_WeekMeetRecordByWeekDate(IN WeekDate INT)
  SELECT m.* FROM DS_WeekMeetRecord m WHERE m.WeekDate = WeekDate ORDER BY m.MeetTime;

-- 周握手：增加、编辑（列按 WeekHandShakeManager.field 的顺序）、会议内容、关键内容（值为 编号,关键内容）、删除、查询
CREATE OR REPLACE PROCEDURE Insert_WeekHandShake(IN Sponsor VARCHAR(100), IN Participant VARCHAR(100), IN HandShakeContents TEXT,
  IN IsConsensus INT, IN WeekDate INT, IN MeetingContent TEXT)
  INSERT INTO DS_WeekHandShake (Sponsor, Participant, HandShakeContents, IsConsensus, WeekDate, MeetingContent)
  VALUES (Sponsor, Participant, HandShakeContents, IFNULL(IsConsensus, 0), IFNULL(WeekDate, 0), MeetingContent);
CREATE OR REPLACE PROCEDURE Update_WeekHandShakeByHandShakeId(IN Sponsor VARCHAR(100), IN Participant VARCHAR(100),
  IN HandShakeContents TEXT, IN IsConsensus INT, IN WeekDate INT, IN MeetingContent TEXT, IN HandShakeId INT)
  UPDATE DS_WeekHandShake h SET h.Sponsor = Sponsor, h.Participant = Participant, h.HandShakeContents = HandShakeContents,
    h.IsConsensus = IFNULL(IsConsensus, 0), h.WeekDate = IFNULL(WeekDate, 0), h.MeetingContent = MeetingContent
  WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Update_WeekHandShakeMeetingContentByHandShakeId(IN MeetingContent TEXT, IN HandShakeId INT)
  UPDATE DS_WeekHandShake h SET h.MeetingContent = MeetingContent WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Update_WeekHandShakeContents(IN HandShakeId INT, IN HandShakeContents TEXT)
  UPDATE DS_WeekHandShake h SET h.HandShakeContents = HandShakeContents WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Del_WeekHandShake(IN HandShakeId INT) DELETE FROM DS_WeekHandShake WHERE DS_WeekHandShake.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Del_WeekHandShakeByHandShakeId(IN HandShakeId INT)
  DELETE FROM DS_WeekHandShake WHERE DS_WeekHandShake.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Select_WeekHandShake() SELECT h.* FROM DS_WeekHandShake h ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE Select_WeekHandShakeByHandShakeId(IN HandShakeId INT)
  SELECT h.* FROM DS_WeekHandShake h WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Select_WeekHandShakeByWeekDate(IN WeekDate INT)
  SELECT h.* FROM DS_WeekHandShake h WHERE h.WeekDate = WeekDate ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE Select_WeekHandShakeByWeekDateAndIsConsensus(IN WeekDate INT, IN IsConsensus INT)
  SELECT h.* FROM DS_WeekHandShake h WHERE h.WeekDate = WeekDate AND h.IsConsensus = IsConsensus ORDER BY h.HandShakeId;

-- 周计划提醒：值为 RemindId,PlanSponsor,DepartmentName,WeekDate,PrvWeekRemind,TheWeekRemind（编号自动生成）
CREATE OR REPLACE PROCEDURE Insert_WeekRemind(IN RemindId INT, IN PlanSponsor VARCHAR(50), IN DepartmentName VARCHAR(100),
  IN WeekDate INT, IN PrvWeekRemind TEXT, IN TheWeekRemind TEXT)
  INSERT INTO DS_WeekRemind (PlanSponsor, DepartmentName, WeekDate, PrvWeekRemind, TheWeekRemind)
  VALUES (IFNULL(PlanSponsor, ''), IFNULL(DepartmentName, ''), IFNULL(WeekDate, 0), PrvWeekRemind, TheWeekRemind);
CREATE OR REPLACE PROCEDURE Update_WeekRemindByRemindId(IN PlanSponsor VARCHAR(50), IN DepartmentName VARCHAR(100), IN WeekDate INT,
  IN PrvWeekRemind TEXT, IN TheWeekRemind TEXT, IN RemindId INT)
  UPDATE DS_WeekRemind r SET r.PlanSponsor = IFNULL(PlanSponsor, ''), r.DepartmentName = IFNULL(DepartmentName, ''),
    r.WeekDate = IFNULL(WeekDate, 0), r.PrvWeekRemind = PrvWeekRemind, r.TheWeekRemind = TheWeekRemind
  WHERE r.RemindId = RemindId;
CREATE OR REPLACE PROCEDURE Del_WeekRemindByRemindId(IN RemindId INT) DELETE FROM DS_WeekRemind WHERE DS_WeekRemind.RemindId = RemindId;

-- 周提醒查询：全部、按各字段（过程名不带 By）、部门与周、本周、上一周（在该周开始之前结束的周）
CREATE OR REPLACE PROCEDURE Select_WeekRemind() SELECT r.* FROM DS_WeekRemind r ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_WeekRemindByRemindId(IN RemindId INT) SELECT r.* FROM DS_WeekRemind r WHERE r.RemindId = RemindId;
CREATE OR REPLACE PROCEDURE Select_WeekRemindPlanSponsor(IN PlanSponsor VARCHAR(50))
  SELECT r.* FROM DS_WeekRemind r WHERE r.PlanSponsor = PlanSponsor ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_WeekRemindDepartmentName(IN DepartmentName VARCHAR(100))
  SELECT r.* FROM DS_WeekRemind r WHERE r.DepartmentName = DepartmentName ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_WeekRemindCompleteTime(IN CompleteTime DATETIME)
  SELECT r.* FROM DS_WeekRemind r WHERE DATE(r.CompleteTime) = DATE(CompleteTime) ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_WeekRemindByDepartmentNameAndWeekDate(IN DepartmentName VARCHAR(100), IN WeekDate INT)
  SELECT r.* FROM DS_WeekRemind r WHERE r.DepartmentName = DepartmentName AND r.WeekDate = WeekDate ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_WeekRemindByWeekDate(IN WeekDate INT)
  SELECT r.* FROM DS_WeekRemind r WHERE r.WeekDate = WeekDate ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_WeekRemindByPreWeekDate(IN WeekDate INT)
  SELECT r.* FROM DS_WeekRemind r
  WHERE r.WeekDate = (SELECT p.Week_Id FROM DS_WeekDate p JOIN DS_WeekDate m ON m.Week_Id = WeekDate
                       WHERE p.IsDelete = 0 AND DATE(p.WeekEndDay) < DATE(m.WeekStartDay) ORDER BY p.WeekEndDay DESC LIMIT 1)
  ORDER BY r.RemindId;

-- 提醒用户的：写给用户所在部门的今天所在周的提醒
CREATE OR REPLACE PROCEDURE Select_WeekRemindByRemindPeople(IN UserName VARCHAR(50))
  SELECT r.* FROM DS_WeekRemind r JOIN DS_UserInfoView u ON u.DepartmentName = r.DepartmentName
  WHERE u.UserName = UserName AND r.WeekDate IN (SELECT c.Week_Id FROM DS_CurrentWeekDate c) ORDER BY r.RemindId;
