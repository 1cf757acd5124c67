-- 员工个人周计划与个人周总结（流程见 05_annual.sql 开头，与个人月计划相同，审核只有评估人一级）
-- 个人计划的 WeekPlanId 是它自己的编号；Source 为其所属部门周计划的编号

CREATE OR REPLACE TABLE DS_UserWeekPlan (
  WeekPlanId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  Source VARCHAR(200) NOT NULL DEFAULT '',
  StartTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  WorkItem TEXT,
  MasterDepartment VARCHAR(100) NOT NULL DEFAULT '',
  MasterPeople VARCHAR(100) NOT NULL DEFAULT '',
  SlaveDepartment VARCHAR(500) NOT NULL DEFAULT '',
  SlaveDepartmentDuty TEXT,
  EvaluatePeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanSendState INT NOT NULL DEFAULT 0,
  IsConsensus INT NOT NULL DEFAULT 0,
  Remart TEXT,
  IsDelete INT NOT NULL DEFAULT 0,
  WeekDate INT NOT NULL DEFAULT 0,
  CheckNote TEXT,
  VerifyCircuitId INT NOT NULL DEFAULT 0,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  IsContinue INT NOT NULL DEFAULT 0,
  VerifyPeople VARCHAR(50) NOT NULL DEFAULT '',
  IsEvaluate INT NOT NULL DEFAULT 0,
  IsComplete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_UserWeekSummary (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  WeekDate INT NOT NULL DEFAULT 0,
  PreWeekSummary TEXT,
  WeekSummary TEXT,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  SponsorId INT NOT NULL DEFAULT 0,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  PreAttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  Department VARCHAR(100) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);

-- 增加：列按 UserPlanWeek.field 的顺序；未给评估人、审核人的，取审批流程的第一步与最后一步
CREATE OR REPLACE PROCEDURE Insert_UserWeekPlan(IN CreateDate DATETIME, IN Source VARCHAR(200), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT, IN IsDelete INT, IN WeekDate INT, IN CheckNote TEXT, IN VerifyCircuitId INT, IN Sponsor VARCHAR(50),
  IN IsContinue INT, IN VerifyPeople VARCHAR(50))
  INSERT INTO DS_UserWeekPlan (CreateDate, Source, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople, SlaveDepartment,
    SlaveDepartmentDuty, EvaluatePeople, PlanSendState, IsConsensus, Remart, IsDelete, WeekDate, CheckNote, VerifyCircuitId, Sponsor,
    IsContinue, VerifyPeople)
  SELECT IFNULL(CreateDate, NOW()), IFNULL(Source, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    COALESCE(NULLIF(EvaluatePeople, ''), e.EvaluatePeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart,
    IFNULL(IsDelete, 0), IFNULL(WeekDate, 0), CheckNote, IFNULL(VerifyCircuitId, 0), COALESCE(NULLIF(Sponsor, ''), MasterPeople, ''),
    IFNULL(IsContinue, 0), COALESCE(NULLIF(VerifyPeople, ''), e.VerifyPeople, '')
  FROM (SELECT 1) one LEFT JOIN DS_VerifyCircuitEnds e ON e.VerifyCircuitId = VerifyCircuitId;
-- 编辑：值为 CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,WeekDate,CheckNote,WeekPlanId
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanByWeekPlanId(IN CreateDate DATETIME, IN Source VARCHAR(200), IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT, IN IsDelete INT, IN WeekDate INT, IN CheckNote TEXT, IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.CreateDate = IFNULL(CreateDate, p.CreateDate), p.Source = IFNULL(Source, ''),
    p.EvaluatePeople = IFNULL(EvaluatePeople, ''), p.PlanSendState = IFNULL(PlanSendState, 0), p.IsConsensus = IFNULL(IsConsensus, 0),
    p.Remart = Remart, p.IsDelete = IFNULL(IsDelete, 0), p.WeekDate = IFNULL(WeekDate, 0), p.CheckNote = CheckNote
  WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;

-- 修改内容：值为 WorkItem,CheckNote,...,Remart,WeekPlanId；管理员修改内容
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanContentByWeekPlanId(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanContentByWeekPlanIdForAdmin(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.WeekPlanId = WeekPlanId;

-- 计划状态：按编号；评估人（主管）只改待其审核的计划，其审核即为评估；发起人只改自己的计划，重新提交即待重新评估
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanPlanSendStateByWeekPlanId(IN PlanSendState INT, IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.PlanSendState = PlanSendState WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanPlanSendStateByEvaluatePeople(IN PlanSendState INT, IN EvaluatePeople VARCHAR(50),
  IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.PlanSendState = PlanSendState, p.IsEvaluate = 1
  WHERE p.WeekPlanId = WeekPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanPlanSendStateBySponsor(IN PlanSendState INT, IN Sponsor VARCHAR(50), IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.PlanSendState = PlanSendState, p.IsEvaluate = IF(PlanSendState = 1, 0, p.IsEvaluate)
  WHERE p.WeekPlanId = WeekPlanId AND p.Sponsor = Sponsor AND p.IsDelete = 0;

-- 审核意见；审核意见与状态
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanCheckNoteByWeekPlanId(IN CheckNote TEXT, IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.CheckNote = CheckNote WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserWeekPlanCheckNoteAndPlanSendStateByWeekPlanId(IN CheckNote TEXT, IN PlanSendState INT,
  IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.CheckNote = CheckNote, p.PlanSendState = PlanSendState WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_UserWeekPlanByWeekPlanId(IN WeekPlanId INT)
  UPDATE DS_UserWeekPlan p SET p.IsDelete = 1 WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;

-- 查询：全部、按编号、发起人某周的（数据集）
CREATE OR REPLACE PROCEDURE Select_UserWeekPlan() SELECT p.* FROM DS_UserWeekPlan p WHERE p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanByWeekPlanId(IN WeekPlanId INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanByWeekDate(IN WeekDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.WeekDate = WeekDate AND p.Sponsor = Sponsor AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
-- 发起人上一周的计划；上一周审核通过而未完成的；某周之前各周审核通过而未完成的（续计划）
CREATE OR REPLACE PROCEDURE Select_UserPreWeekPlan(IN WeekDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p
  WHERE p.WeekDate = (SELECT r.Week_Id FROM DS_WeekDate r JOIN DS_WeekDate m ON m.Week_Id = WeekDate
                       WHERE r.IsDelete = 0 AND DATE(r.WeekEndDay) < DATE(m.WeekStartDay) ORDER BY r.WeekEndDay DESC LIMIT 1)
    AND p.Sponsor = Sponsor AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_PreUserWeekPlanNoComplete(IN WeekDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p
  WHERE p.WeekDate = (SELECT r.Week_Id FROM DS_WeekDate r JOIN DS_WeekDate m ON m.Week_Id = WeekDate
                       WHERE r.IsDelete = 0 AND DATE(r.WeekEndDay) < DATE(m.WeekStartDay) ORDER BY r.WeekEndDay DESC LIMIT 1)
    AND p.Sponsor = Sponsor AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanContinue(IN WeekDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p JOIN DS_WeekDate r ON r.Week_Id = p.WeekDate JOIN DS_WeekDate m ON m.Week_Id = WeekDate
  WHERE DATE(r.WeekEndDay) < DATE(m.WeekStartDay) AND p.Sponsor = Sponsor AND p.PlanSendState = 2 AND p.IsComplete = 0
    AND p.IsDelete = 0 ORDER BY r.WeekStartDay, p.WeekPlanId;

-- 评估人、审核人的列表
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanByEvaluatePeopleAndWeekPlanId(IN EvaluatePeople VARCHAR(50), IN WeekPlanId INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanEvaluated(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.IsEvaluate = 1 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;

-- 待用户（评估人或审核人）审核的：已提交，第二个值为评估人是否已审核（0 未评估）；审核通过且已评估的（第二个值为是否完成）；ForPopUp 只计今天所在周
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanNoEvaluateAndNoVerify(IN UserName VARCHAR(50), IN IsEvaluate INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1
    AND p.IsEvaluate = IsEvaluate AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanNoEvaluateAndNoVerifyForPopUp(IN UserName VARCHAR(50), IN IsEvaluate INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1
    AND p.IsEvaluate = IsEvaluate AND p.IsDelete = 0 AND p.WeekDate IN (SELECT c.Week_Id FROM DS_CurrentWeekDate c) ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanEvaluatedAndVerified(IN UserName VARCHAR(50), IN IsComplete INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsComplete = IsComplete AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanEvaluatedAndVerifiedForPopUp(IN UserName VARCHAR(50), IN IsComplete INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsComplete = IsComplete AND p.IsDelete = 0 AND p.WeekDate IN (SELECT c.Week_Id FROM DS_CurrentWeekDate c) ORDER BY p.WeekPlanId;

-- 发起人的：草稿箱（未提交或退回的）；某周已提交的；某周的；被退回的
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState IN (0, 3) AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanSended(IN Sponsor VARCHAR(50), IN WeekDate INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.Sponsor = Sponsor AND p.WeekDate = WeekDate AND p.PlanSendState IN (1, 2)
    AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanBySponsorandWeekDate(IN Sponsor VARCHAR(50), IN WeekDate INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.Sponsor = Sponsor AND p.WeekDate = WeekDate AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanRetrunBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState = 3 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;

-- 部门周计划之下的个人计划
CREATE OR REPLACE PROCEDURE Select_UserWeekPlanByReport(IN WeekPlanId INT)
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.Source = CAST(WeekPlanId AS CHAR) AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
-- 用户发起的、审核通过而未完成的计划
CREATE OR REPLACE PROCEDURE Select_NoCompleteUserWeekByUserName(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_UserWeekPlan p WHERE p.Sponsor = UserName AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0
  ORDER BY p.WeekPlanId;

-- 个人周总结：增加（列按 UserWeekSummary.field 的顺序）、编辑、两个附件路径、查询
CREATE OR REPLACE PROCEDURE Insert_PreUserWeekSummary(IN WeekDate INT, IN PreWeekSummary TEXT, IN WeekSummary TEXT,
  IN Sponsor VARCHAR(50), IN SponsorId INT, IN AttachmentPath VARCHAR(500), IN Department VARCHAR(100))
  INSERT INTO DS_UserWeekSummary (WeekDate, PreWeekSummary, WeekSummary, Sponsor, SponsorId, AttachmentPath, Department)
  VALUES (WeekDate, PreWeekSummary, WeekSummary, IFNULL(Sponsor, ''), IFNULL(SponsorId, 0), IFNULL(AttachmentPath, ''),
    IFNULL(Department, ''));
CREATE OR REPLACE PROCEDURE Update_UserWeekSummaryById(IN PreWeekSummary TEXT, IN WeekSummary TEXT, IN Id INT)
  UPDATE DS_UserWeekSummary s SET s.PreWeekSummary = PreWeekSummary, s.WeekSummary = WeekSummary WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserWeekSummaryAttachmentPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_UserWeekSummary s SET s.AttachmentPath = IFNULL(AttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserWeekSummaryPreAttachmentPathById(IN PreAttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_UserWeekSummary s SET s.PreAttachmentPath = IFNULL(PreAttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserWeekSummaryByWeekDateAndDepartment(IN WeekDate INT, IN Department VARCHAR(100))
  SELECT s.* FROM DS_UserWeekSummary s WHERE s.WeekDate = WeekDate AND s.Department = Department AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_UserWeekSummaryById(IN Id INT)
  SELECT s.* FROM DS_UserWeekSummary s WHERE s.Id = Id AND s.IsDelete = 0;
