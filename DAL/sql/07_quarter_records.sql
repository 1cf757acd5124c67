-- 季度小结、季度会议纪要与季度握手（主责部门与配合部门之间的约定，IsConsensus 为 1 即已达成一致）

CREATE OR REPLACE TABLE DS_QuarterSummary (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  QuarterDate INT NOT NULL DEFAULT 0,
  PreQuarterSummary TEXT,
  QuarterSummary TEXT,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  SponsorId INT NOT NULL DEFAULT 0,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  PreAttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  Department VARCHAR(100) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_QuarterMeetRecord (
  MeetId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MeetTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  MeetContent TEXT,
  MeetPath VARCHAR(500) NOT NULL DEFAULT '',
  QuarterDate INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_HandShake (
  HandShakeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Sponsor VARCHAR(100) NOT NULL DEFAULT '',
  Participant VARCHAR(100) NOT NULL DEFAULT '',
  HandShakeContents TEXT,
  IsConsensus INT NOT NULL DEFAULT 0
);

-- 季度小结：增加（列按 QuarterSummary.field 的顺序）、编辑、两个附件路径、查询
CREATE OR REPLACE PROCEDURE Insert_PreQuarterSummary(IN QuarterDate INT, IN PreQuarterSummary TEXT, IN QuarterSummary TEXT,
  IN Sponsor VARCHAR(50), IN SponsorId INT, IN AttachmentPath VARCHAR(500), IN Department VARCHAR(100))
  INSERT INTO DS_QuarterSummary (QuarterDate, PreQuarterSummary, QuarterSummary, Sponsor, SponsorId, AttachmentPath, Department)
  VALUES (QuarterDate, PreQuarterSummary, QuarterSummary, IFNULL(Sponsor, ''), IFNULL(SponsorId, 0), IFNULL(AttachmentPath, ''),
    IFNULL(Department, ''));
CREATE OR REPLACE PROCEDURE Update_QuarterSummaryById(IN PreQuarterSummary TEXT, IN QuarterSummary TEXT, IN Id INT)
  UPDATE DS_QuarterSummary s SET s.PreQuarterSummary = PreQuarterSummary, s.QuarterSummary = QuarterSummary
  WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterSummaryAttachmentPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_QuarterSummary s SET s.AttachmentPath = IFNULL(AttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterSummaryPreAttachmentPathById(IN PreAttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_QuarterSummary s SET s.PreAttachmentPath = IFNULL(PreAttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_QuarterSummaryByQuarterDateAndDepartment(IN QuarterDate INT, IN Department VARCHAR(100))
  SELECT s.* FROM DS_QuarterSummary s WHERE s.QuarterDate = QuarterDate AND s.Department = Department AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_QuarterSummaryById(IN Id INT)
  SELECT s.* FROM DS_QuarterSummary s WHERE s.Id = Id AND s.IsDelete = 0;

-- 季度会议纪要：增加（列按 MeetRecord.field 的顺序）、按会议时间编辑、删除、查询
CREATE OR REPLACE PROCEDURE Insert_QuarterMeetRecord(IN MeetTime DATETIME, IN MeetContent TEXT, IN MeetPath VARCHAR(500), IN QuarterDate INT)
  INSERT INTO DS_QuarterMeetRecord (MeetTime, MeetContent, MeetPath, QuarterDate)
  VALUES (IFNULL(MeetTime, NOW()), MeetContent, IFNULL(MeetPath, ''), IFNULL(QuarterDate, 0));
CREATE OR REPLACE PROCEDURE Update_QuarterMeetRecordByMeetTime(IN MeetContent TEXT, IN MeetPath VARCHAR(500), IN MeetTime DATETIME)
  UPDATE DS_QuarterMeetRecord m SET m.MeetContent = MeetContent, m.MeetPath = IFNULL(MeetPath, '') WHERE m.MeetTime = MeetTime;
CREATE OR REPLACE PROCEDURE Del_QuarterMeetRecordByMeetId(IN MeetId INT)
  DELETE FROM DS_QuarterMeetRecord WHERE DS_QuarterMeetRecord.MeetId = MeetId;
CREATE OR REPLACE PROCEDURE Select_QuarterMeetRecord() SELECT m.* FROM DS_QuarterMeetRecord m ORDER BY m.MeetTime;
CREATE OR REPLACE PROCEDURE Select_QuarterMeetRecordByMeetId(IN MeetId INT)
  SELECT m.* FROM DS_QuarterMeetRecord m WHERE m.MeetId = MeetId;
CREATE OR REPLACE PROCEDURE Select_QuarterMeetRecordByMeetTime(IN MeetTime DATETIME)
  SELECT m.* FROM DS_QuarterMeetRecord m WHERE DATE(m.MeetTime) = DATE(MeetTime) ORDER BY m.MeetTime;
CREATE OR REPLACE PROCEDURE Select_QuarterMeetRecordByQuarterDate(IN QuarterDate INT)
  SELECT m.* FROM DS_QuarterMeetRecord m WHERE m.QuarterDate = QuarterDate ORDER BY m.MeetTime;

-- 季度握手：增加（列按 HandShakeManager.field 的顺序）、编辑、删除、查询
CREATE OR REPLACE PROCEDURE Insert_HandShake(IN Sponsor VARCHAR(100), IN Participant VARCHAR(100), IN HandShakeContents TEXT,
  IN IsConsensus INT)
  INSERT INTO DS_HandShake (Sponsor, Participant, HandShakeContents, IsConsensus)
  VALUES (Sponsor, Participant, HandShakeContents, IFNULL(IsConsensus, 0));
CREATE OR REPLACE PROCEDURE Update_HandShakeByHandShakeId(IN Sponsor VARCHAR(100), IN Participant VARCHAR(100), IN HandShakeContents TEXT,
  IN IsConsensus INT, IN HandShakeId INT)
  UPDATE DS_HandShake h SET h.Sponsor = Sponsor, h.Participant = Participant, h.HandShakeContents = HandShakeContents,
    h.IsConsensus = IFNULL(IsConsensus, 0) WHERE h.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Del_HandShakeByHandShakeId(IN HandShakeId INT)
  DELETE FROM DS_HandShake WHERE DS_HandShake.HandShakeId = HandShakeId;
CREATE OR REPLACE PROCEDURE Select_HandShake() SELECT h.* FROM DS_HandShake h ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE Select_HandShakeBySponsor(IN Sponsor VARCHAR(100))
  SELECT h.* FROM DS_HandShake h WHERE h.Sponsor = Sponsor ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE Select_HandShakeByParticipant(IN Participant VARCHAR(100))
  SELECT h.* FROM DS_HandShake h WHERE h.Participant = Participant ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE Select_HandShakeBySponsorAndIsConsensus(IN Sponsor VARCHAR(100), IN IsConsensus INT)
  SELECT h.* FROM DS_HandShake h WHERE h.Sponsor = Sponsor AND h.IsConsensus = IsConsensus ORDER BY h.HandShakeId;
