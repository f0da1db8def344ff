-- First-run rows of lmaudittrailmd. Inserts only what is missing: running it again changes nothing.

-- Password rules: 30 expiry days, complexity on, 3 failed tries, 3 history passwords, 60 minutes auto logout.
INSERT IGNORE INTO configuration (id, password_expiry_days, complex_password_enable, max_pwd_fail_count, max_last_repeat_pwd_count, auto_logout_time_interval)
VALUES (1, 30, 1, 3, 3, 60);

INSERT IGNORE INTO current_status (id, login_id, last_activity_time) VALUES (1, NULL, NOW());

INSERT IGNORE INTO roles (role_name) VALUES ('ADMIN'), ('OPERATOR');

-- admin / admin, stored as Base64(MD5(ASCII)). The other three are the inactive accounts the
-- program writes audit rows under when nobody is logged in; their empty password matches none.
INSERT IGNORE INTO users (login_id, password, is_active, user_name, email, department, designation, modified_date) VALUES
  ('admin', 'ISMvKXpXpadDiUoOSoAfww==', 1, 'Administrator', '', '', '', NOW()),
  ('aqwire', '', 0, 'aqwire', '', '', '', NOW()),
  ('ixvelix', '', 0, 'ixvelix', '', '', '', NOW()),
  ('svc_operator', '', 0, 'svc_operator', '', '', '', NOW());

INSERT IGNORE INTO user_roles (user_sid, role_sid)
SELECT u.sid, r.sid FROM users u JOIN roles r
  ON (u.login_id = 'admin' AND r.role_name = 'ADMIN')
  OR (u.login_id IN ('aqwire', 'ixvelix', 'svc_operator') AND r.role_name = 'OPERATOR');

INSERT INTO password_history (user_id, old_password, modified_date)
SELECT u.sid, u.password, u.modified_date FROM users u
WHERE u.login_id = 'admin' AND NOT EXISTS (SELECT 1 FROM password_history h WHERE h.user_id = u.sid);

-- Activities 7..14 (device connection .. report generated): allowed to OPERATOR, not to ADMIN.
INSERT IGNORE INTO role_activity (role_sid, activity_id, is_active)
SELECT r.sid, a.id, r.role_name = 'OPERATOR' FROM roles r
JOIN (SELECT 7 AS id UNION SELECT 8 UNION SELECT 9 UNION SELECT 10 UNION SELECT 11 UNION SELECT 12 UNION SELECT 13 UNION SELECT 14) a
WHERE r.role_name IN ('ADMIN', 'OPERATOR');
