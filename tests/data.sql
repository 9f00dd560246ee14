-- CRP1 is on a 10X-plus-CRP manager version and STD1 on another; the RMS holds no limits for NOLIM's group.
INSERT INTO users VALUES (1, 'CRP1', 1, 'G1', 'NSE,BSE', '10.5'), (2, 'STD1', 1, 'G1', 'NSE,BSE', '9.2'), (3, 'NOLIM', 2, 'G2', 'NSE', '9.2');

-- Twelve rows of group G1 on its allowed exchanges, more than one page of grid 2, and one on MCX.
INSERT INTO rms_limits SELECT 'G1', NULL, CASE WHEN g > 12 THEN 'MCX' WHEN g > 4 THEN 'NSE' ELSE 'BSE' END, 'SEG' || lpad(g::text, 2, '0'),
    1234.5 * g, -9, 'Intraday', -1, g * 100, g * 100, g * 100, g * 100, g * 100, g * 100, g * 100, g * 100, g * 100, g * 100,
    150, -9, 2500.75, 1000.5 * g, 1000.5 * g, 1000.5 * g, 1000.5 * g, 1000.5 * g, 1000.5 * g, 1000.5 * g, 1000.5 * g
    FROM generate_series(1, 13) g;
