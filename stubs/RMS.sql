-- Stand-in for the RMS (risk management server): it holds each group's limits and answers every
-- request as it is recorded, copying the group's limits into the snapshot ("Y") or answering "N".
CREATE TABLE rms_limits (group_code text NOT NULL, LIKE limits_snapshot);

CREATE FUNCTION rms_answer() RETURNS trigger AS $$
BEGIN
    INSERT INTO limits_snapshot SELECT (jsonb_populate_record(null::limits_snapshot, to_jsonb(l) || jsonb_build_object('request_id', NEW.request_id))).*
        FROM rms_limits l WHERE l.group_code = NEW.group_code;
    NEW.status := CASE WHEN FOUND THEN 'Y' ELSE 'N' END;
    RETURN NEW;
END $$ LANGUAGE plpgsql;

CREATE TRIGGER rms_answer BEFORE INSERT ON rms_request FOR EACH ROW EXECUTE FUNCTION rms_answer();
