-- 部门、角色与权限
-- 部门是一棵树（DepartmentParentId，0 为顶层）；顶层之下的一层是中心，中心之下是各部门

CREATE OR REPLACE TABLE DS_Department (
  DepartmentId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DepartmentName VARCHAR(100) NOT NULL,
  DepartmentManager INT NOT NULL DEFAULT 0,
  DepartmentParentId INT NOT NULL DEFAULT 0,
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_Role (
  RoleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RoleName VARCHAR(50) NOT NULL,
  IsDelete INT NOT NULL DEFAULT 0
);

-- 权限：角色在模块（ModuleName，上级模块 ParentModule）中的一项权限（PowerName），IsUse 为 1 时启用
CREATE OR REPLACE TABLE DS_Power (
  PowerId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ModuleName VARCHAR(100) NOT NULL,
  RoleName VARCHAR(50) NOT NULL,
  PowerName VARCHAR(100) NOT NULL,
  ParentModule VARCHAR(100) NOT NULL DEFAULT '',
  IsUse INT NOT NULL DEFAULT 1
);

-- 未删除的用户及其部门名称
CREATE OR REPLACE VIEW DS_UserInfoView AS
  SELECT u.*, IFNULL(d.DepartmentName, '') AS DepartmentName
  FROM DS_UserInfo u LEFT JOIN DS_Department d ON d.DepartmentId = u.DepartmentId AND d.IsDelete = 0
  WHERE u.IsDelete = 0;

-- 部门：增加、编辑、移动、删除
CREATE OR REPLACE PROCEDURE Insert_Department(IN DepartmentName VARCHAR(100), IN DepartmentManager INT, IN DepartmentParentId INT)
  INSERT INTO DS_Department (DepartmentName, DepartmentManager, DepartmentParentId)
  VALUES (DepartmentName, IFNULL(DepartmentManager, 0), IFNULL(DepartmentParentId, 0));
CREATE OR REPLACE PROCEDURE Update_DepartmentByDepartmentId(IN DepartmentName VARCHAR(100), IN DepartmentManager INT,
  IN DepartmentParentId INT, IN DepartmentId INT)
  UPDATE DS_Department d SET d.DepartmentName = DepartmentName, d.DepartmentManager = DepartmentManager,
    d.DepartmentParentId = DepartmentParentId
  WHERE d.DepartmentId = DepartmentId AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_DepartmentDepartmentParentIdByDepartmentId(IN DepartmentParentId INT, IN DepartmentId INT)
  UPDATE DS_Department d SET d.DepartmentParentId = DepartmentParentId WHERE d.DepartmentId = DepartmentId AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_DepartmentByDepartmentId(IN DepartmentId INT)
  UPDATE DS_Department d SET d.IsDelete = 1 WHERE d.DepartmentId = DepartmentId AND d.IsDelete = 0;

-- 部门树：按层级顺序，Level 为层级（0 为顶层），Path 为从顶层起的编号路径
CREATE OR REPLACE PROCEDURE Select_Department()
  WITH RECURSIVE t AS (
    SELECT d.*, 0 AS Level, CAST(LPAD(d.DepartmentId, 10, '0') AS CHAR(1000)) AS Path
    FROM DS_Department d WHERE d.DepartmentParentId = 0 AND d.IsDelete = 0
    UNION ALL
    SELECT d.*, t.Level + 1, CONCAT(t.Path, '/', LPAD(d.DepartmentId, 10, '0'))
    FROM DS_Department d JOIN t ON d.DepartmentParentId = t.DepartmentId WHERE d.IsDelete = 0)
  SELECT t.* FROM t ORDER BY t.Path;

-- 没有层级结构的部门列表
CREATE OR REPLACE PROCEDURE Select_DepartmentNoTree()
  SELECT d.* FROM DS_Department d WHERE d.IsDelete = 0 ORDER BY d.DepartmentId;

CREATE OR REPLACE PROCEDURE Select_DepartmentByDepartmentId(IN DepartmentId INT)
  SELECT d.* FROM DS_Department d WHERE d.DepartmentId = DepartmentId AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_DepartmentByDepartmentName(IN DepartmentName VARCHAR(100))
  SELECT d.* FROM DS_Department d WHERE d.DepartmentName = DepartmentName AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_DepartmentByDepartmentParentId(IN DepartmentParentId INT)
  SELECT d.* FROM DS_Department d WHERE d.DepartmentParentId = DepartmentParentId AND d.IsDelete = 0 ORDER BY d.DepartmentId;
CREATE OR REPLACE PROCEDURE Exist_Department(IN DepartmentName VARCHAR(100))
  SELECT d.* FROM DS_Department d WHERE d.DepartmentName = DepartmentName AND d.IsDelete = 0;

-- 全部中心（顶层之下的一层）与全部部门的名称，写作 'A', 'B', （getAllCenter、getAllDepartment 去掉末尾与引号）
CREATE OR REPLACE PROCEDURE Select_DepartmentAllCenter(OUT DepartmentName VARCHAR(5000))
  SELECT GROUP_CONCAT(CONCAT('''', d.DepartmentName, ''', ') ORDER BY d.DepartmentId SEPARATOR '') INTO DepartmentName
  FROM DS_Department d JOIN DS_Department p ON p.DepartmentId = d.DepartmentParentId
  WHERE d.IsDelete = 0 AND p.IsDelete = 0 AND p.DepartmentParentId = 0;
CREATE OR REPLACE PROCEDURE Select_DepartmentAll(OUT DepartmentName VARCHAR(5000))
  SELECT GROUP_CONCAT(CONCAT('''', d.DepartmentName, ''', ') ORDER BY d.DepartmentId SEPARATOR '') INTO DepartmentName
  FROM DS_Department d WHERE d.IsDelete = 0;

-- 中心之下的全部部门（不含中心本身），参数为中心名称
CREATE OR REPLACE PROCEDURE Select_DepartmentInfoByCenter(IN DepartmentName VARCHAR(100))
  WITH RECURSIVE t AS (
    SELECT d.* FROM DS_Department d JOIN DS_Department c ON d.DepartmentParentId = c.DepartmentId
    WHERE c.DepartmentName = DepartmentName AND c.IsDelete = 0 AND d.IsDelete = 0
    UNION ALL
    SELECT d.* FROM DS_Department d JOIN t ON d.DepartmentParentId = t.DepartmentId WHERE d.IsDelete = 0)
  SELECT t.* FROM t ORDER BY t.DepartmentId;

-- 角色
CREATE OR REPLACE PROCEDURE Insert_Role(IN RoleName VARCHAR(50)) INSERT INTO DS_Role (RoleName) VALUES (RoleName);
CREATE OR REPLACE PROCEDURE Update_RoleByRoleId(IN RoleName VARCHAR(50), IN RoleId INT)
  UPDATE DS_Role r SET r.RoleName = RoleName WHERE r.RoleId = RoleId AND r.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_RoleByRoleId(IN RoleId INT)
  UPDATE DS_Role r SET r.IsDelete = 1 WHERE r.RoleId = RoleId AND r.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_Role() SELECT r.* FROM DS_Role r WHERE r.IsDelete = 0 ORDER BY r.RoleId;
CREATE OR REPLACE PROCEDURE Select_RoleByRoleId(IN RoleId INT) SELECT r.* FROM DS_Role r WHERE r.RoleId = RoleId AND r.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_RoleByRoleName(IN RoleName VARCHAR(50))
  SELECT r.* FROM DS_Role r WHERE r.RoleName = RoleName AND r.IsDelete = 0;

-- 权限：增加、编辑、删除
CREATE OR REPLACE PROCEDURE Insert_Power(IN ModuleName VARCHAR(100), IN RoleName VARCHAR(50), IN PowerName VARCHAR(100),
  IN ParentModule VARCHAR(100))
  INSERT INTO DS_Power (ModuleName, RoleName, PowerName, ParentModule) VALUES (ModuleName, RoleName, PowerName, IFNULL(ParentModule, ''));
CREATE OR REPLACE PROCEDURE Update_PowerByPowerId(IN ModuleName VARCHAR(100), IN RoleName VARCHAR(50), IN PowerName VARCHAR(100),
  IN ParentModule VARCHAR(100), IN PowerId INT)
  UPDATE DS_Power p SET p.ModuleName = ModuleName, p.RoleName = RoleName, p.PowerName = PowerName,
    p.ParentModule = IFNULL(ParentModule, '') WHERE p.PowerId = PowerId;
CREATE OR REPLACE PROCEDURE Del_PowerByPowerId(IN PowerId INT) DELETE FROM DS_Power WHERE DS_Power.PowerId = PowerId;
CREATE OR REPLACE PROCEDURE Del_PowerByRoleNameAndModuleName(IN RoleName VARCHAR(50), IN ModuleName VARCHAR(100))
  DELETE FROM DS_Power WHERE DS_Power.RoleName = RoleName AND DS_Power.ModuleName = ModuleName;

-- 重新设置权限范围：启用与停用角色在模块中的权限
CREATE OR REPLACE PROCEDURE Update_PowerByRoleNameAndModuleNameUse(IN RoleName VARCHAR(50), IN ModuleName VARCHAR(100))
  UPDATE DS_Power p SET p.IsUse = 1 WHERE p.RoleName = RoleName AND p.ModuleName = ModuleName;
CREATE OR REPLACE PROCEDURE Update_PowerByRoleNameAndModuleNameUnUse(IN RoleName VARCHAR(50), IN ModuleName VARCHAR(100))
  UPDATE DS_Power p SET p.IsUse = 0 WHERE p.RoleName = RoleName AND p.ModuleName = ModuleName;

-- 权限查询
CREATE OR REPLACE PROCEDURE Select_Power() SELECT p.* FROM DS_Power p ORDER BY p.PowerId;
CREATE OR REPLACE PROCEDURE Select_PowerByPowerId(IN PowerId INT) SELECT p.* FROM DS_Power p WHERE p.PowerId = PowerId;
CREATE OR REPLACE PROCEDURE Select_PowerByRoleName(IN RoleName VARCHAR(50))
  SELECT p.* FROM DS_Power p WHERE p.RoleName = RoleName ORDER BY p.PowerId;
CREATE OR REPLACE PROCEDURE Select_PowerByModuleName(IN ModuleName VARCHAR(100))
  SELECT p.* FROM DS_Power p WHERE p.ModuleName = ModuleName ORDER BY p.PowerId;
CREATE OR REPLACE PROCEDURE Select_PowerByPowerName(IN PowerName VARCHAR(100))
  SELECT p.* FROM DS_Power p WHERE p.PowerName = PowerName ORDER BY p.PowerId;
CREATE OR REPLACE PROCEDURE Select_PowerByRoleNameAndModuleName(IN RoleName VARCHAR(50), IN ModuleName VARCHAR(100))
  SELECT p.* FROM DS_Power p WHERE p.RoleName = RoleName AND p.ModuleName = ModuleName ORDER BY p.PowerId;
CREATE OR REPLACE PROCEDURE Select_PowerByRoleNameAndModuleNameAndPowerName(IN RoleName VARCHAR(50), IN ModuleName VARCHAR(100),
  IN PowerName VARCHAR(100))
  SELECT p.* FROM DS_Power p WHERE p.RoleName = RoleName AND p.ModuleName = ModuleName AND p.PowerName = PowerName;

-- 用户在模块中启用的权限（经由用户的角色）
CREATE OR REPLACE PROCEDURE Select_PowerByUserNameAndModuleName(IN UserName VARCHAR(50), IN ModuleName VARCHAR(100))
  SELECT p.* FROM DS_Power p JOIN DS_UserInfo u ON u.RoleName = p.RoleName
  WHERE u.UserName = UserName AND u.IsDelete = 0 AND p.ModuleName = ModuleName AND p.IsUse = 1 ORDER BY p.PowerId;

-- 模块与其权限（导航数据）；按模块；按上级模块列出子模块
CREATE OR REPLACE PROCEDURE Select_PowerDetail()
  SELECT DISTINCT p.ParentModule, p.ModuleName, p.PowerName FROM DS_Power p ORDER BY p.ParentModule, p.ModuleName, p.PowerName;
CREATE OR REPLACE PROCEDURE Select_PowerDetailByModuleName(IN ModuleName VARCHAR(100))
  SELECT DISTINCT p.ParentModule, p.ModuleName, p.PowerName FROM DS_Power p WHERE p.ModuleName = ModuleName ORDER BY p.PowerName;
CREATE OR REPLACE PROCEDURE Select_PowerDetailByParentModule(IN ParentModule VARCHAR(100))
  SELECT DISTINCT p.ParentModule, p.ModuleName FROM DS_Power p WHERE p.ParentModule = ParentModule ORDER BY p.ModuleName;
