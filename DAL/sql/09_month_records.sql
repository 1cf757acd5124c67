-- 月度小结、月度会议纪要、月度握手（定性指标，IsConsensus 为 1 即已达成一致）与月计划提醒

CREATE OR REPLACE TABLE DS_MonthSummary (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MonthDate INT NOT NULL DEFAULT 0,
  PreMonthSummary TEXT,
  MonthSummary TEXT,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  SponsorId INT NOT NULL DEFAULT 0,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  PreAttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  Department VARCHAR(100) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_MonthMeetRecord (
  MeetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MeetTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  MeetContent TEXT,
  MeetPath VARCHAR(500) NOT NULL DEFAULT '',
  MonthDate INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_MonthHandShake (
  HandShakeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Sponsor VARCHAR(100) NOT NULL DEFAULT '',
  Participant VARCHAR(100) NOT NULL DEFAULT '',
  HandShakeContents TEXT,
  IsConsensus INT NOT NULL DEFAULT 0,
  MonthDate INT NOT NULL DEFAULT 0,
  MeetingContent TEXT
);

-- 提醒：发起人（PlanSponsor）写给部门（DepartmentName）的上月与本月提醒，被提醒的是该部门的用户
CREATE OR REPLACE TABLE DS_MonthRemind (
  RemindId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PlanSponsor VARCHAR(50) NOT NULL DEFAULT '',
  DepartmentName VARCHAR(100) NOT NULL DEFAULT '',
  MonthDate INT NOT NULL DEFAULT 0,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PrvMonthRemind TEXT,
  TheMonthRemind TEXT
);

-- 月度小结：值为 月份,上月小结,月小结,发起人,发起人Id；部门为发起人所在部门
CREATE OR REPLACE PROCEDURE Insert_PreMonthSummary(IN MonthDate INT, IN PreMonthSummary TEXT, IN MonthSummary TEXT,
  IN Sponsor VARCHAR(50), IN SponsorId INT)
  INSERT INTO DS_MonthSummary (MonthDate, PreMonthSummary, MonthSummary, Sponsor, SponsorId, Department)
  VALUES (MonthDate, PreMonthSummary, MonthSummary, IFNULL(Sponsor, ''), IFNULL(SponsorId, 0),
    IFNULL((SELECT u.DepartmentName FROM DS_UserInfoView u WHERE u.UserName = Sponsor), ''));
CREATE OR REPLACE PROCEDURE Update_MonthSummaryById(IN PreMonthSummary TEXT, IN MonthSummary TEXT, IN Id INT)
  UPDATE DS_MonthSummary s SET s.PreMonthSummary = PreMonthSummary, s.MonthSummary = MonthSummary WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthSummaryAttachmentPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_MonthSummary s SET s.AttachmentPath = IFNULL(AttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthSummaryPreAttachmentPathById(IN PreAttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_MonthSummary s SET s.PreAttachmentPath = IFNULL(PreAttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthSummaryByMonthDateAndDepartment(IN MonthDate INT, IN Department VARCHAR(100))
  SELECT s.* FROM DS_MonthSummary s WHERE s.MonthDate = MonthDate AND s.Department = Department AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_MonthSummaryById(IN Id INT) SELECT s.* FROM DS_MonthSummary s WHERE s.Id = Id AND s.IsDelete = 0;

-- 月度会议纪要：增加（列按 MonthMeetRecord.field 的顺序）、按会议时间编辑、删除、查询（按编号的过程名不带 Month）
CREATE OR REPLACE PROCEDURE Insert_MonthMeetRecord(IN MeetTime DATETIME, IN MeetContent TEXT, IN MeetPath VARCHAR(500), IN MonthDate INT)
  INSERT INTO DS_MonthMeetRecord (MeetTime, MeetContent, MeetPath, MonthDate)
  VALUES (IFNULL(MeetTime, NOW()), MeetContent, IFNULL(MeetPath, ''), IFNULL(MonthDate, 0));
CREATE OR REPLACE PROCEDURE Update_MonthMeetRecordByMeetTime(IN MeetContent TEXT, IN MeetPath VARCHAR(500), IN MeetTime DATETIME)
  UPDATE DS_MonthMeetRecord m SET m.MeetContent = MeetContent, m.MeetPath = IFNULL(MeetPath, '') WHERE m.MeetTime = MeetTime;
CREATE OR REPLACE PROCEDURE Del_MonthMeetRecordByMeetId(IN MeetId INT)
  DELETE FROM DS_MonthMeetRecord WHERE DS_MonthMeetRecord.MeetId = MeetId;
-- 全部会议纪要（月度与周，MonthMeetRecord.get 与 WeekMeetRecord.get 共用）：MeetType 为 月 或 周，PeriodDate 为其周期编号
CREATE OR REPLACE PROCEDURE Select_MeetRecord()
  SELECT m.MeetId, m.MeetTime, m.MeetContent, m.MeetPath, m.MonthDate AS PeriodDate, '月' AS MeetType FROM DS_MonthMeetRecord m
  UNION ALL
  SELECT w.MeetId, w.MeetTime, w.MeetContent, w.MeetPath, w.WeekDate, '周' FROM DS_WeekMeetRecord w
  ORDER BY MeetTime;
CREATE OR REPLACE PROCEDURE Select_MeetRecordbyMeetId(IN MeetId INT) SELECT m.* FROM DS_MonthMeetRecord m WHERE m.MeetId = MeetId;
CREATE OR REPLACE PROCEDURE Select_MonthMeetRecordByMeetTime(IN MeetTime DATETIME)
  SELECT m.* FROM DS_MonthMeetRecord m WHERE DATE(m.MeetTime) = DATE(MeetTime) ORDER BY m.MeetTime;
CREATE OR REPLACE PROCEDURE Select_MonthMeetRecordByMonthDate(IN MonthDate INT)
  SELECT m.* FROM DS_MonthMeetRecord m WHERE m.MonthDate = MonthDate ORDER BY m.MeetTime;

-- 月度握手：增加、编辑（列按 MonthHandShakeManager.field 的顺序）、会议内容、关键内容（值为 编号,关键内容）、删除、查询
CREATE OR REPLACE PROCEDURE Insert_MonthHandShake(IN Sponsor VARCHAR(100), IN Participant VARCHAR(100), IN HandShakeContents TEXT,
  IN IsConsensus INT, IN MonthDate INT, IN MeetingContent TEXT)
  INSERT INTO DS_MonthHandShake (Sponsor, Participant, HandShakeContents, IsConsensus, MonthDate, MeetingContent)
  VALUES (Sponsor, Participant, HandShakeContents, IFNULL(IsConsensus, 0), IFNULL(MonthDate, 0), MeetingContent);
CREATE OR REPLACE PROCEDURE Update_MonthHandShakeByHandShakeId(IN Sponsor VARCHAR(100), IN Participant VARCHAR(100),
  IN HandShakeContents TEXT, IN IsConsensus INT, IN MonthDate INT, IN MeetingContent TEXT, IN HandShakeId INT)
  UPDATE DS_MonthHandShake h SET h.Sponsor = Sponsor, h.Participant = Participant, h.HandShakeContents = HandShakeContents,
    h.IsConsensus = IFNULL(IsConsensus, 0), h.MonthDate = IFNULL(MonthDate, 0), h.MeetingContent = MeetingContent
  WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Update_MonthHandShakeMeetingContentByHandShakeId(IN MeetingContent TEXT, IN HandShakeId INT)
  UPDATE DS_MonthHandShake h SET h.MeetingContent = MeetingContent WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Update_MonthHandShakeContents(IN HandShakeId INT, IN HandShakeContents TEXT)
  UPDATE DS_MonthHandShake h SET h.HandShakeContents = HandShakeContents WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Del_MonthHandShake(IN HandShakeId INT) DELETE FROM DS_MonthHandShake WHERE DS_MonthHandShake.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Del_MonthHandShakeByHandShakeId(IN HandShakeId INT)
  DELETE FROM DS_MonthHandShake WHERE DS_MonthHandShake.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Select_MonthHandShake() SELECT h.* FROM DS_MonthHandShake h ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE Select_MonthHandShakeByHandShakeId(IN HandShakeId INT)
  SELECT h.* FROM DS_MonthHandShake h WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Select_MonthHandShakeByMonthDate(IN MonthDate INT)
  SELECT h.* FROM DS_MonthHandShake h WHERE h.MonthDate = MonthDate ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE Select_MonthHandShakeByMonthDateAndIsConsensus(IN MonthDate INT, IN IsConsensus INT)
  SELECT h.* FROM DS_MonthHandShake h WHERE h.MonthDate = MonthDate AND h.IsConsensus = IsConsensus ORDER BY h.HandShakeId;

-- 月计划提醒：值为 RemindId,PlanSponsor,DepartmentName,MonthDate,PrvMonthRemind,TheMonthRemind（编号自动生成）
CREATE OR REPLACE PROCEDURE Insert_MonthRemind(IN RemindId INT, IN PlanSponsor VARCHAR(50), IN DepartmentName VARCHAR(100),
  IN MonthDate INT, IN PrvMonthRemind TEXT, IN TheMonthRemind TEXT)
  INSERT INTO DS_MonthRemind (PlanSponsor, DepartmentName, MonthDate, PrvMonthRemind, TheMonthRemind)
  VALUES (IFNULL(PlanSponsor, ''), IFNULL(DepartmentName, ''), IFNULL(MonthDate, 0), PrvMonthRemind, TheMonthRemind);
CREATE OR REPLACE PROCEDURE Update_MonthRemindByRemindId(IN PlanSponsor VARCHAR(50), IN DepartmentName VARCHAR(100), IN MonthDate INT,
  IN PrvMonthRemind TEXT, IN TheMonthRemind TEXT, IN RemindId INT)
  UPDATE DS_MonthRemind r SET r.PlanSponsor = IFNULL(PlanSponsor, ''), r.DepartmentName = IFNULL(DepartmentName, ''),
    r.MonthDate = IFNULL(MonthDate, 0), r.PrvMonthRemind = PrvMonthRemind, r.TheMonthRemind = TheMonthRemind
  WHERE r.RemindId = RemindId;
CREATE OR REPLACE PROCEDURE Del_MonthRemindByRemindId(IN RemindId INT) DELETE FROM DS_MonthRemind WHERE DS_MonthRemind.RemindId = RemindId;

-- 提醒查询：全部、按各字段（过程名不带 By）、部门与月、本月、上一月（在该月开始之前结束的月）
CREATE OR REPLACE PROCEDURE Select_MonthRemind() SELECT r.* FROM DS_MonthRemind r ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindByRemindId(IN RemindId INT) SELECT r.* FROM DS_MonthRemind r WHERE r.RemindId = RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindPlanSponsor(IN PlanSponsor VARCHAR(50))
  SELECT r.* FROM DS_MonthRemind r WHERE r.PlanSponsor = PlanSponsor ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindDepartmentName(IN DepartmentName VARCHAR(100))
  SELECT r.* FROM DS_MonthRemind r WHERE r.DepartmentName = DepartmentName ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindCompleteTime(IN CompleteTime DATETIME)
  SELECT r.* FROM DS_MonthRemind r WHERE DATE(r.CompleteTime) = DATE(CompleteTime) ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindPrvMonthRemind(IN PrvMonthRemind VARCHAR(500))
  SELECT r.* FROM DS_MonthRemind r WHERE r.PrvMonthRemind LIKE CONCAT('%', PrvMonthRemind, '%') ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindTheMonthRemind(IN TheMonthRemind VARCHAR(500))
  SELECT r.* FROM DS_MonthRemind r WHERE r.TheMonthRemind LIKE CONCAT('%', TheMonthRemind, '%') ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindByDepartmentNameAndMonthDate(IN DepartmentName VARCHAR(100), IN MonthDate INT)
  SELECT r.* FROM DS_MonthRemind r WHERE r.DepartmentName = DepartmentName AND r.MonthDate = MonthDate ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindByMonthDate(IN MonthDate INT)
  SELECT r.* FROM DS_MonthRemind r WHERE r.MonthDate = MonthDate ORDER BY r.RemindId;
CREATE OR REPLACE PROCEDURE Select_MonthRemindByPreMonthDate(IN MonthDate INT)
  SELECT r.* FROM DS_MonthRemind r
  WHERE r.MonthDate = (SELECT p.Month_Id FROM DS_MonthDate p JOIN DS_MonthDate m ON m.Month_Id = MonthDate
                       WHERE p.IsDelete = 0 AND DATE(p.MonthEndDay) < DATE(m.MonthStartDay) ORDER BY p.MonthEndDay DESC LIMIT 1)
  ORDER BY r.RemindId;

-- 提醒用户的：写给用户所在部门的今天所在月的提醒
CREATE OR REPLACE PROCEDURE Select_MonthRemindByRemindPeople(IN UserName VARCHAR(50))
  SELECT r.* FROM DS_MonthRemind r JOIN DS_UserInfoView u ON u.DepartmentName = r.DepartmentName
  WHERE u.UserName = UserName AND r.MonthDate IN (SELECT c.Month_Id FROM DS_CurrentMonthDate c) ORDER BY r.RemindId;
