-- 岗位、职务、节假日与审批流程

CREATE OR REPLACE TABLE DS_Position (
  PositionId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PositionName VARCHAR(100) NOT NULL
);

CREATE OR REPLACE TABLE DS_Job (
  JobId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  JobName VARCHAR(100) NOT NULL,
  DepartmentId INT NOT NULL DEFAULT 0,
  JobRemark VARCHAR(500) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);

-- 节假日：计划与总结跳过的日子
CREATE OR REPLACE TABLE DS_Holiday (
  HolidayId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  HolidayYear VARCHAR(10) NOT NULL,
  HolidayName VARCHAR(100) NOT NULL DEFAULT '',
  HolidayStartDay DATETIME NOT NULL,
  HolidayEndDay DATETIME NOT NULL,
  IsDelete INT NOT NULL DEFAULT 0
);

-- 审批流程：同一 VerifyCircuitId 的各步（Id 为序）依次由 VerifyPeople（岗位 JobName）审批
CREATE OR REPLACE TABLE DS_VerifyCircuit (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VerifyCircuitId INT NOT NULL,
  VerifyCircuitName VARCHAR(100) NOT NULL DEFAULT '',
  VerifyPeople VARCHAR(50) NOT NULL DEFAULT '',
  JobName VARCHAR(100) NOT NULL DEFAULT ''
);

-- 岗位
CREATE OR REPLACE PROCEDURE Insert_Position(IN PositionName VARCHAR(100)) INSERT INTO DS_Position (PositionName) VALUES (PositionName);
CREATE OR REPLACE PROCEDURE Update_PositionByPositionId(IN PositionName VARCHAR(100), IN PositionId INT)
  UPDATE DS_Position p SET p.PositionName = PositionName WHERE p.PositionId = PositionId;
CREATE OR REPLACE PROCEDURE Del_PositionByPositionId(IN PositionId INT) DELETE FROM DS_Position WHERE DS_Position.PositionId = PositionId;
CREATE OR REPLACE PROCEDURE Select_Position() SELECT p.* FROM DS_Position p ORDER BY p.PositionId;
CREATE OR REPLACE PROCEDURE Select_PositionByPositionId(IN PositionId INT) SELECT p.* FROM DS_Position p WHERE p.PositionId = PositionId;
CREATE OR REPLACE PROCEDURE Select_PositionByPositionName(IN PositionName VARCHAR(100))
  SELECT p.* FROM DS_Position p WHERE p.PositionName = PositionName;

-- 职务
CREATE OR REPLACE PROCEDURE Insert_Job(IN JobName VARCHAR(100), IN DepartmentId INT, IN JobRemark VARCHAR(500))
  INSERT INTO DS_Job (JobName, DepartmentId, JobRemark) VALUES (JobName, IFNULL(DepartmentId, 0), IFNULL(JobRemark, ''));
CREATE OR REPLACE PROCEDURE Update_JobByJobId(IN JobName VARCHAR(100), IN DepartmentId INT, IN JobRemark VARCHAR(500), IN JobId INT)
  UPDATE DS_Job j SET j.JobName = JobName, j.DepartmentId = IFNULL(DepartmentId, 0), j.JobRemark = IFNULL(JobRemark, '')
  WHERE j.JobId = JobId AND j.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_JobByJobId(IN JobId INT) UPDATE DS_Job j SET j.IsDelete = 1 WHERE j.JobId = JobId AND j.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_Job() SELECT j.* FROM DS_Job j WHERE j.IsDelete = 0 ORDER BY j.JobId;
CREATE OR REPLACE PROCEDURE Select_JobByJobId(IN JobId INT) SELECT j.* FROM DS_Job j WHERE j.JobId = JobId AND j.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_JobByJobName(IN JobName VARCHAR(100))
  SELECT j.* FROM DS_Job j WHERE j.JobName = JobName AND j.IsDelete = 0 ORDER BY j.JobId;
CREATE OR REPLACE PROCEDURE Select_JobByJobRemark(IN JobRemark VARCHAR(500))
  SELECT j.* FROM DS_Job j WHERE j.JobRemark = JobRemark AND j.IsDelete = 0 ORDER BY j.JobId;

-- 节假日：增加、按年份、按开始日、删除
CREATE OR REPLACE PROCEDURE Insert_Holiday(IN HolidayYear VARCHAR(10), IN HolidayName VARCHAR(100), IN HolidayStartDay DATETIME,
  IN HolidayEndDay DATETIME)
  INSERT INTO DS_Holiday (HolidayYear, HolidayName, HolidayStartDay, HolidayEndDay)
  VALUES (HolidayYear, IFNULL(HolidayName, ''), HolidayStartDay, HolidayEndDay);
CREATE OR REPLACE PROCEDURE Select_HolidayByHolidayYear(IN HolidayYear VARCHAR(10))
  SELECT h.* FROM DS_Holiday h WHERE h.HolidayYear = HolidayYear AND h.IsDelete = 0 ORDER BY h.HolidayStartDay;
CREATE OR REPLACE PROCEDURE Select_HolidayByHolidayStartDay(IN HolidayStartDay DATETIME)
  SELECT h.* FROM DS_Holiday h WHERE DATE(h.HolidayStartDay) = DATE(HolidayStartDay) AND h.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_HolidayByHolidayId(IN HolidayId INT)
  UPDATE DS_Holiday h SET h.IsDelete = 1 WHERE h.HolidayId = HolidayId AND h.IsDelete = 0;

-- 审批流程：增加一步，按步（Id）或按流程编辑，删除整个流程
CREATE OR REPLACE PROCEDURE Insert_VerifyCircuit(IN VerifyCircuitId INT, IN VerifyCircuitName VARCHAR(100), IN VerifyPeople VARCHAR(50),
  IN JobName VARCHAR(100))
  INSERT INTO DS_VerifyCircuit (VerifyCircuitId, VerifyCircuitName, VerifyPeople, JobName)
  VALUES (VerifyCircuitId, IFNULL(VerifyCircuitName, ''), IFNULL(VerifyPeople, ''), IFNULL(JobName, ''));
CREATE OR REPLACE PROCEDURE Update_VerifyCircuitById(IN VerifyCircuitId INT, IN VerifyCircuitName VARCHAR(100),
  IN VerifyPeople VARCHAR(50), IN JobName VARCHAR(100), IN Id INT)
  UPDATE DS_VerifyCircuit c SET c.VerifyCircuitId = VerifyCircuitId, c.VerifyCircuitName = VerifyCircuitName,
    c.VerifyPeople = VerifyPeople, c.JobName = JobName WHERE c.Id = Id;
CREATE OR REPLACE PROCEDURE Update_VerifyCircuitByVerifyCircuitId(IN VerifyCircuitName VARCHAR(100), IN VerifyCircuitId INT)
  UPDATE DS_VerifyCircuit c SET c.VerifyCircuitName = VerifyCircuitName WHERE c.VerifyCircuitId = VerifyCircuitId;
CREATE OR REPLACE PROCEDURE Del_VerifyCircuitByVerifyCircuitId(IN VerifyCircuitId INT)
  DELETE FROM DS_VerifyCircuit WHERE DS_VerifyCircuit.VerifyCircuitId = VerifyCircuitId;

-- 审批流程查询（各步按序）
CREATE OR REPLACE PROCEDURE Select_VerifyCircuit() SELECT c.* FROM DS_VerifyCircuit c ORDER BY c.VerifyCircuitId, c.Id;
CREATE OR REPLACE PROCEDURE Select_VerifyCircuitByVerifyCircuitId(IN VerifyCircuitId INT)
  SELECT c.* FROM DS_VerifyCircuit c WHERE c.VerifyCircuitId = VerifyCircuitId ORDER BY c.Id;
CREATE OR REPLACE PROCEDURE Select_VerifyCircuitByVerifyCircuitName(IN VerifyCircuitName VARCHAR(100))
  SELECT c.* FROM DS_VerifyCircuit c WHERE c.VerifyCircuitName = VerifyCircuitName ORDER BY c.VerifyCircuitId, c.Id;
CREATE OR REPLACE PROCEDURE Select_VerifyCircuitByVerifyPeople(IN VerifyPeople VARCHAR(50))
  SELECT c.* FROM DS_VerifyCircuit c WHERE c.VerifyPeople = VerifyPeople ORDER BY c.VerifyCircuitId, c.Id;
CREATE OR REPLACE PROCEDURE Select_VerifyCircuitByJobName(IN JobName VARCHAR(100))
  SELECT c.* FROM DS_VerifyCircuit c WHERE c.JobName = JobName ORDER BY c.VerifyCircuitId, c.Id;

-- 最大的审批流程编号（没有时为 0），由输出参数返回
CREATE OR REPLACE PROCEDURE Select_MaxVerifyCircuitId(OUT VerifyCircuitId INT)
  SELECT IFNULL(MAX(c.VerifyCircuitId), 0) INTO VerifyCircuitId FROM DS_VerifyCircuit c;

-- 部门经理所在的审批流程：参数为部门名称，流程中有该部门的经理审批
CREATE OR REPLACE PROCEDURE Select_VerifyCircuitByDepartmentName(IN DepartmentName VARCHAR(100))
  SELECT c.* FROM DS_VerifyCircuit c
  WHERE c.VerifyCircuitId IN (SELECT s.VerifyCircuitId FROM DS_VerifyCircuit s JOIN DS_UserInfoView m ON m.UserName = s.VerifyPeople
                              WHERE m.DepartmentName = DepartmentName AND m.IsDepartmentManager = 1)
  ORDER BY c.VerifyCircuitId, c.Id;
