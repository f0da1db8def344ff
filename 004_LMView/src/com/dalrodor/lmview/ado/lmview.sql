-- Schema and first-run rows of the job-card database lmview. Safe to load again: only what is
-- missing is created or inserted.

CREATE TABLE IF NOT EXISTS lmview_stage (
    stage_id INT NOT NULL PRIMARY KEY,
    stage_name VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS lmview_id_mapping (
    lmview_test_record_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    internal_serial_number VARCHAR(20) NOT NULL,
    device_type INT NOT NULL,
    final_serial_number VARCHAR(50) NOT NULL DEFAULT '',
    scrap TINYINT(1) NOT NULL DEFAULT 0,
    assembly_serial_number VARCHAR(50) NULL,
    pcb_serial_number VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS lmview_test_record (
    lmview_test_record_id INT NOT NULL PRIMARY KEY,
    current_stage INT NOT NULL,
    rework_number INT NOT NULL
);

CREATE TABLE IF NOT EXISTS lmview_defects (
    defect_id INT NOT NULL PRIMARY KEY,
    defect_description VARCHAR(255) NOT NULL,
    defect_catecory_code INT NOT NULL,
    defect_catecory VARCHAR(100) NOT NULL,
    defect_subcode INT NOT NULL,
    defect_injection_stage_code INT NOT NULL,
    defect_injection_stage VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS lmview_testing_defects (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    lmview_test_record_id INT NOT NULL,
    defect_id INT NOT NULL,
    rework_number INT NOT NULL,
    current_stage INT NOT NULL,
    lmview_testing_defects TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS lmview_jobcard_record (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    lmview_test_record_id INT NOT NULL,
    assembly_current DOUBLE NULL,
    sleep_current_display_on DOUBLE NULL,
    sleep_current_display_off DOUBLE NULL,
    bettery_voltage DOUBLE NULL,
    led_blinking TINYINT(1) NULL,
    acryfoam_put_on_the_pcb TINYINT(1) NULL,
    display TINYINT(1) NULL,
    version VARCHAR(20) NULL,
    qc_person VARCHAR(50) NULL,
    remark VARCHAR(255) NULL,
    test_pass_date DATETIME NOT NULL,
    test_result TINYINT(1) NOT NULL
);

CREATE TABLE IF NOT EXISTS lmview_calibration_test_record (
    calibration_test_record_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    lmview_test_record_id INT NOT NULL,
    calibration_query VARCHAR(512) NULL,
    calibration_start_time DATETIME NOT NULL,
    calibration_stop_time DATETIME NULL,
    calibration_result TINYINT(1) NOT NULL
);

CREATE TABLE IF NOT EXISTS lmview_normal_test_after_calibration (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    calibration_test_record_id INT NOT NULL,
    normal_batch_start_time DATETIME NOT NULL,
    normal_batch_stop_time DATETIME NULL,
    normal_batch_result TINYINT(1) NOT NULL
);

CREATE TABLE IF NOT EXISTS lmview_ramp_test_record (
    ramp_test_record_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    lmview_test_record_id INT NOT NULL,
    ramp_test_start_time DATETIME NOT NULL,
    ramp_test_stop_time DATETIME NOT NULL,
    ramp_test_skip TINYINT(1) NOT NULL DEFAULT 0,
    error_in_temp_measurement INT NOT NULL DEFAULT 0,
    error_in_RM_measurement INT NOT NULL DEFAULT 0,
    error_in_bettery INT NOT NULL DEFAULT 0,
    error_in_communication INT NOT NULL DEFAULT 0,
    ramp_test_result TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS lmview_7day_test_record (
    day7_test_record_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    lmview_test_record_id INT NOT NULL,
    day7_test_start_time DATETIME NOT NULL,
    day7_test_stop_time DATETIME NOT NULL,
    day7_test_skip TINYINT(1) NOT NULL DEFAULT 0,
    error_in_temp_measurement INT NOT NULL DEFAULT 0,
    error_in_RM_measurement INT NOT NULL DEFAULT 0,
    error_in_bettery INT NOT NULL DEFAULT 0,
    error_in_communication INT NOT NULL DEFAULT 0,
    day7_result TINYINT(1) NOT NULL DEFAULT 0,
    bettery_voltage_after_day7_test DOUBLE NULL
);

CREATE TABLE IF NOT EXISTS lmview_final_mei (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    lmview_test_record_id INT NOT NULL,
    final_serial_number VARCHAR(60) NULL,
    final_mei_query VARCHAR(512) NULL,
    final_mei_datetime DATETIME NULL,
    workoder_number VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS lmview_lock (
    id INT NOT NULL PRIMARY KEY,
    is_locked TINYINT(1) NOT NULL
);

-- One stage per JobCardConstants.enumStage member; stage_id is the member's value.
INSERT IGNORE INTO lmview_stage (stage_id, stage_name) VALUES
    (1, 'JOBCARD'), (2, 'CALIBRATION'), (3, 'NORMAL_BATCH'), (4, 'RAMP_TEST'), (5, 'DAY7_TEST'), (6, 'FINAL_MEI_INFO');

-- Master list of defects. One category name per category code and one injection stage name per
-- stage code, as the reports group by one and filter by the other.
INSERT IGNORE INTO lmview_defects (defect_id, defect_description, defect_catecory_code, defect_catecory, defect_subcode, defect_injection_stage_code, defect_injection_stage) VALUES
    (1, 'Display not working', 1, 'Display', 1, 1, 'PCB assembly'),
    (2, 'Display segment missing', 1, 'Display', 2, 1, 'PCB assembly'),
    (3, 'Battery voltage out of range', 2, 'Power', 1, 2, 'Battery fitting'),
    (4, 'Sleep current out of range', 2, 'Power', 2, 1, 'PCB assembly'),
    (5, 'Temperature reading out of tolerance', 3, 'Measurement', 1, 3, 'Calibration'),
    (6, 'RH reading out of tolerance', 3, 'Measurement', 2, 3, 'Calibration'),
    (7, 'USB communication failure', 4, 'Communication', 1, 1, 'PCB assembly'),
    (8, 'LED not blinking', 5, 'Indication', 1, 1, 'PCB assembly'),
    (9, 'Enclosure damaged', 6, 'Mechanical', 1, 4, 'Final assembly');

INSERT IGNORE INTO lmview_lock (id, is_locked) VALUES (1, 1);
